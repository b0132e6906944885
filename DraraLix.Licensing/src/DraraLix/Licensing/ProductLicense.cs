/*
 * Wraps one CryptoLicensing licence with the product's own rules and dialogs. Each constructor
 * creates a fresh CryptoLicense and configures it; the feature, count and level properties all
 * read the licence's "=" separated user data through one helper, which yields nothing unless the
 * licence status is Valid. Activation runs through ValidateSerialOnline, which may fetch user data
 * from the licence web service before turning a serial into a licence, and otherwise treats the
 * serial as a complete licence code. Service status replies are AES-decrypted with a key derived
 * by PBKDF2. Removal and deactivation first ask the user through a message box.
 */
using System;
using System.Text;
using LogicNP.CryptoLicensing;
using System.Security.Cryptography;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.ComponentModel;

namespace DraraLix.Licensing
{
    public class ProductLicense
    {
        /// <summary>
        /// Backing fields for the public properties; license_cspx is assigned by every constructor,
        /// so the licence-based members expect it to be set unless License is later assigned null.
        /// </summary>
        private string customerName_cspx;
        private string userName_cspx;
        private string serial_cspx;
        private CryptoLicense license_cspx;
        private int yearsSupport_cspx;
        private string productName_cspx;
        private bool continueProgram_cspx;

        #region "Constructors"
        /// <summary>
        /// Leaves the validation key, storage mode and licence code at the library's defaults, so
        /// they must be assigned through License before validating.
        /// </summary>
        public ProductLicense()
        {
            License = new CryptoLicense();
        }

        public ProductLicense(string ValidationKey)
        {
            License = new CryptoLicense();
            License.ValidationKey = ValidationKey;
        }

        public ProductLicense(string LicenseCode, string ValidationKey)
        {
            License = new CryptoLicense();
            License.LicenseCode = LicenseCode;
            License.ValidationKey = ValidationKey;
        }

        /// <summary>
        /// StorageMode decides where the library keeps the licence; this overload sets no file
        /// path.
        /// </summary>
        public ProductLicense(LicenseStorageMode StorageMode, string ValidationKey)
        {
            License = new CryptoLicense();
            License.StorageMode = StorageMode;
            License.ValidationKey = ValidationKey;
        }

        /// <summary>
        /// StoragePath goes to FileStoragePath, which applies to the file-based storage modes.
        /// </summary>
        public ProductLicense(LicenseStorageMode StorageMode, string StoragePath, string ValidationKey)
        {
            License = new CryptoLicense();
            License.StorageMode = StorageMode;
            License.FileStoragePath = StoragePath;
            License.ValidationKey = ValidationKey;
        }
        #endregion

        public string CustomerName
        {
            get { return customerName_cspx; }
            set { customerName_cspx = value; }
        }

        public string UserName
        {
            get { return userName_cspx; }
            set { userName_cspx = value; }
        }

        public string Serial
        {
            get { return serial_cspx; }
            set { serial_cspx = value; }
        }

        public CryptoLicense License
        {
            get { return license_cspx; }
            set { license_cspx = value; }
        }

        /// <summary>
        /// DefaultValue only informs designers and serializers; it does not initialise the field,
        /// so a new instance reads 0 until YearsSupport is set.
        /// </summary>
        [DefaultValue(1)]
        public int YearsSupport
        {
            get { return yearsSupport_cspx; }
            set { yearsSupport_cspx = value; }
        }

        public string ProductName
        {
            get { return productName_cspx; }
            set { productName_cspx = value; }
        }

        /// <summary>
        /// Held for callers to read; nothing in this class sets or checks it.
        /// </summary>
        public bool ContinueProgram
        {
            get { return continueProgram_cspx; }
            set { continueProgram_cspx = value; }
        }

        #region "Licensed features"
        // The features and point count travel in the licence's user data; a licence that the
        // licence service has not validated carries none, so every feature reads as absent.
        public int NumberOfPoints { get { return UserDataNumber("NumberOfPoints"); } }
        /// <summary>
        /// Each of these re-reads and re-parses the user data on every access; for example
        /// "NumberOfDevelopers=5" gives 5, while a missing or non-numeric entry gives 0.
        /// </summary>
        public int NumberOfDevelopers { get { return UserDataNumber("NumberOfDevelopers"); } }
        public int NumberOfPowerquality { get { return UserDataNumber("NumberOfPowerquality"); } }
        public int NumberOfReportGeneration { get { return UserDataNumber("NumberOfReportGeneration"); } }
        /// <summary>
        /// Flags read true only for a value bool.TryParse accepts as true, such as "True" or
        /// "true"; "1" or "yes" read false.
        /// </summary>
        public bool AdvancedCalculations { get { return UserDataFlag("AdvancedCalculations"); } }
        public bool FaultLocationTool { get { return UserDataFlag("FaultLocationTool"); } }
        public bool FullDbSupport { get { return UserDataFlag("FullDbSupport"); } }
        public bool Perpetual { get { return UserDataFlag("Perpetual"); } }
        public bool PresentationOutput { get { return UserDataFlag("PresentationOutput"); } }
        public bool WebLink { get { return UserDataFlag("WebLink"); } }

        /// <summary>The licence itself, as the service names it.</summary>
        public CryptoLicense CryptoLicense { get { return License; } }

        /// <summary>The licence code that identifies this licence.</summary>
        public string Key { get { return License.LicenseCode; } }

        /// <summary>Number of sources the licence allows (1 = trial, 10000 or more = unlimited).</summary>
        public int UserLicenseSourceCount { get { return UserDataNumber("NumberOfSources"); } }

        /// <summary>A licence that names no product of its own serves every product.</summary>
        public bool IsGenericProduct()
        {
            // An invalid licence also reads as generic, since UserDataValue returns null for it.
            return string.IsNullOrEmpty(UserDataValue("Product"));
        }

        /// <summary>The source count from the user data; sets error when the licence carries none.</summary>
        public int GetIntUserData(ref string error)
        {
            // Reads the same entry as UserLicenseSourceCount, but reports a missing or non-numeric
            // value to the caller.
            string value = UserDataValue("NumberOfSources");
            int count;
            // TryParse leaves count at 0 on failure, so the method then returns 0 with error set;
            // on success error is left unchanged.
            if (!int.TryParse(value, out count))
                error = "The licence holds no source count.";
            return count;
        }

        /// <summary>True when the validated licence carries the feature (see Features).</summary>
        public bool Allows(int feature)
        {
            // The && short-circuits, so the feature is only checked on a licence whose status is
            // Valid.
            return License.Status == LicenseStatus.Valid && License.IsFeaturePresentEx(feature);
        }

        private string UserDataValue(string key)
        {
            // Guards every user-data read: an invalid licence or one without user data gives null,
            // which the number and flag helpers turn into 0 and false.
            if (License.Status != LicenseStatus.Valid || !License.HasUserData)
                return null;
            // Splits the user data into key/value pairs on "=", e.g. "Product=X" gives key
            // "Product" with value "X"; a missing key gives null rather than an exception.
            Hashtable userData = License.ParseUserData("=");
            return userData.ContainsKey(key) ? Convert.ToString(userData[key]) : null;
        }

        private int UserDataNumber(string key)
        {
            int value;
            // Example: "NumberOfPoints=250" parses to 250; null or "abc" fails TryParse and yields
            // 0.
            return int.TryParse(UserDataValue(key), out value) ? value : 0;
        }

        private bool UserDataFlag(string key)
        {
            bool value;
            // A value that fails to parse and a value of false both give false.
            return bool.TryParse(UserDataValue(key), out value) && value;
        }
        #endregion

        /// <summary>
        /// Shows the information form modally, so the call blocks until the user closes it; Startup
        /// is passed through to the form.
        /// </summary>
        public void ShowLicenseInfo(bool Startup)
        {
            frmLicenseInfo fl = null;
            fl = new frmLicenseInfo(this, Startup);
            fl.ShowDialog();
        }

        /// <summary>
        /// Returns the wizard's DialogResult so the caller can tell whether activation was
        /// completed or cancelled.
        /// </summary>
        public DialogResult ShowActivationWizard()
        {
            frmActivationWizard fa = null;
            fa = new frmActivationWizard(this);
            return fa.ShowDialog();
        }

        /// <summary>
        /// Maps each status to user-facing text; any status not listed, including values from a
        /// newer library, falls to the generic default message.
        /// </summary>
        public string GetStatusDescription(LicenseStatus LicStatus)
        {
            string exmsg = "";

            switch (LicStatus)
            {
                case LicenseStatus.ExecutionsExceeded:
                    exmsg = "執行次數已超過限制";
                    break;
                case LicenseStatus.LicenseStoragePermissionDenied:
                    exmsg = "認證檔保護設定不正確。請修改檔案讀寫權限並嘗試再次啟動程式，或連絡營業人員";
                    break;
                case LicenseStatus.HostAssemblyDifferent:
                    exmsg = "產品認證檔不完整或無效，請重新安裝程式或連絡營業人員";
                    break;
                case LicenseStatus.CryptoLicensingModuleTampered:
                    exmsg = "認證模組已遭竄改，請重新安裝程式";
                    break;
                case LicenseStatus.DomainInvalid:
                    exmsg = "認證網域不符";
                    break;
                case LicenseStatus.LicenseServerMachineCodeInvalid:
                    exmsg = "認證伺服器機器碼無效";
                    break;
                case LicenseStatus.RemoteSessionDetected:
                    exmsg = "不允許透過遠端桌面執行程式";
                    break;
                case LicenseStatus.FormatInvalid:
                    exmsg = "認證碼格式不正確，請修正後重新啟動程式";
                    break;
                case LicenseStatus.DateRollbackDetected:
                    exmsg = "系統時間有異動，請重新啟動程式";
                    break;
                case LicenseStatus.InstancesExceeded:
                    exmsg = "欲建立產品數超過限制";
                    break;
                case LicenseStatus.UsageDaysExceeded:
                    exmsg = "試用天數已超過限制";
                    break;
                case LicenseStatus.RunTimeExceeded:
                    exmsg = "執行時間已超過限制";
                    break;
                case LicenseStatus.Deactivated:
                    exmsg = "認證已失效。請執行啟動程序";
                    break;
                case LicenseStatus.CumulativeRunTimeExceeded:
                    exmsg = "累計執行時間已超過限制";
                    break;
                case LicenseStatus.LicenseAlreadyActivated:
                    exmsg = "認證碼已啟用";
                    break;
                case LicenseStatus.LicenseLimitationExpired:
                    exmsg = "撥打帳單數程式限制已過期，請聯絡營管人員，處理授權碼啟用事宜";
                    break;
                case LicenseStatus.LocalTimeInvalid:
                    exmsg = "本機時間設定不正確";
                    break;
                case LicenseStatus.Expired:
                    exmsg = "認證已過期";
                    break;
                case LicenseStatus.NotValidated:
                    exmsg = "認證尚未啟用或已失效";
                    break;
                case LicenseStatus.TrialLicense:
                    exmsg = "試用版";
                    break;
                case LicenseStatus.ServiceNotificationFailed:
                    exmsg = "無法通知認證服務";
                    break;
                case LicenseStatus.SignatureInvalid:
                    exmsg = "認證碼無效";
                    break;
                case LicenseStatus.StrongNameVerificationFailed:
                    exmsg = "程式簽章驗證失敗，請重新安裝程式";
                    break;
                case LicenseStatus.MachineCodeInvalid:
                    exmsg = "認證資訊已更新。請重新啟動程式";
                    break;
                case LicenseStatus.DebuggerDetected:
                    exmsg = "偵測到偵錯工具，請關閉後重新啟動程式";
                    break;
                case LicenseStatus.GenericFailure:
                    exmsg = "認證檔不完整或無效";
                    break;
                case LicenseStatus.EvaluationlTampered:
                    exmsg = "試用資訊已遭竄改";
                    break;
                case LicenseStatus.UniqueUsageDaysExceeded:
                    exmsg = "使用天數已超過限制";
                    break;
                case LicenseStatus.Valid:
                    exmsg = "認證有效";
                    break;
                default:
                    exmsg = "產品認證有誤，請重新安裝程式或聯絡營業人員";
                    break;
            }
            return exmsg;
        }

        /// <summary>
        /// Any exception from the query or any reply other than the decrypted text "Available"
        /// counts as unavailable.
        /// </summary>
        public bool IsLicenseServiceAvailable()
        {
            string[] paramNames = null;
            string[] paramValues = null;
            string result="";

            try
            {
                // The query sends one parameter slot whose name and value are both left null.
                paramNames = new string[1];
                paramValues = new string[1];
                result = License.QueryWebService("QueryServiceStatus", paramNames, paramValues);
                // A reply that fails to decrypt comes back from Decrypt as error text, which never
                // equals "Available", so it also reads as false.
                if (Decrypt(result) == "Available")
                    return true;
                return false;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Unlike the feature properties, this does not check the licence status, so it also copies
        /// names from a licence that is not Valid; keys that are absent leave the current values
        /// untouched.
        /// </summary>
        public void UpdateUserDataProperties()
        {
            Hashtable userData = null;

            if (License.HasUserData)
            {
                userData = License.ParseUserData("=");
                if (userData.ContainsKey("CustomerName"))
                    CustomerName = userData["CustomerName"].ToString();
                if (userData.ContainsKey("Username"))
                    UserName = userData["Username"].ToString();
                if (userData.ContainsKey("Username"))
                    UserName = userData["Username"].ToString();
            }
        }

        /// <summary>
        /// Deletes the stored licence only after the user confirms; a No answer returns false
        /// without touching it.
        /// </summary>
        public bool RemoveLicense()
        {
            DialogResult rslt = DialogResult.Yes;

            rslt = MessageBox.Show("要刪除產品的認證嗎？",
                    "產品認證", MessageBoxButtons.YesNo,
                    MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
            if (rslt == DialogResult.Yes)
                return License.Remove();
            return false;
        }

        /// <summary>
        /// The out code is cleared first so it is assigned on every path; a No answer returns true
        /// and keeps the licence.
        /// </summary>
        public bool DeactiveLicense(bool onlyLocal, out string deactivationCode)
        {
            DialogResult rslt = DialogResult.Yes;
            string dactvCode = "";

            deactivationCode = "";
            rslt = MessageBox.Show("要將授權碼失效嗎？",
                     "失效授權碼", MessageBoxButtons.YesNo,
                     MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
            if (rslt == DialogResult.Yes)
            {
                // onlyLocal chooses local deactivation, whose returned code the caller must pass
                // on, instead of deactivation through the licence service.
                if (!onlyLocal)
                    dactvCode = License.Deactivate();
                else
                    dactvCode = License.DeactivateLocally();

                // An empty code means deactivation produced nothing, so the licence is kept and
                // false returned; otherwise the stored licence is also removed and that result is
                // returned.
                if (!String.IsNullOrEmpty(dactvCode))
                {
                    deactivationCode = dactvCode;
                    return License.Remove();
                }
                else
                    return false;
            }
            else
                return true;
        }

        /// <summary>
        /// Returns true only when the licence service turns Serial into a licence, or when Serial
        /// itself is a licence code that validates; every other path sets exmsg and returns false.
        /// </summary>
        internal bool ValidateSerialOnline(string newUserData, out string exmsg)
        {
            LogicNP.CryptoLicensing.SerialValidationResult sValidRslt = SerialValidationResult.Success;
            Exception exErr;

            try
            {
                // Both the service URL and the validation key must be non-empty before the service
                // is contacted; either missing gives the same message.
                if (License.LicenseServiceURL != "")
                {
                    if (License.ValidationKey != "")
                    {
                        // Blank user data is fetched from the service for this serial; if that
                        // also comes back blank (GetUserDataForSerial returns "" on any error) the
                        // overload without user data is used.
                        if (newUserData.Trim() == "")
                            newUserData = GetUserDataForSerial(Serial);
                        if (newUserData.Trim() != "")
                            sValidRslt = License.GetLicenseFromSerial(Serial, newUserData);
                        else
                            sValidRslt = License.GetLicenseFromSerial(Serial);

                        if (sValidRslt == LogicNP.CryptoLicensing.SerialValidationResult.Success)
                        {
                            exmsg = "認證成功";
                            return true;
                        }
                        else if (sValidRslt == LogicNP.CryptoLicensing.SerialValidationResult.NotASerial)
                        {
                            // NotASerial means the text is not a serial, so it is tried as a full
                            // licence code and its status decides the result.
                            License.LicenseCode = Serial;
                            if (License.Status == LogicNP.CryptoLicensing.LicenseStatus.Valid)
                            {
                                exmsg = "認證成功";
                                return true;
                            }
                            else
                                exmsg = "啟動碼失敗：" + GetStatusDescription(License.Status) + "\r\n\r\n" +
                                        "請連絡北區：陳大文(#101)(0900-000001) ；中區：林小美(#102)(0900-000002)；\r\n" +
                                        "南區：黃志強(#103)(0900-000003)。";
                        }
                        else
                        {
                            // Any other serial result is reported as an invalid activation code
                            // without further detail.
                            exmsg = "啟動碼失敗：無效的啟動碼\r\n";
                        }
                    }
                    else
                        exmsg = "伺服器未設定啟動碼";
                }
                else
                    exmsg = "伺服器未設定啟動碼";
            }

            catch (Exception ex)
            {
                // Exceptions from the service calls end here: their message becomes exmsg and the
                // method falls through to return false.
                exErr = ex;
                exmsg = exErr.Message;
            }
            return false;
        }

        /// <summary>
        /// 取得序號鍵資料
        /// </summary>
        /// <param name="serial"></param>
        /// <returns></returns>
        public string GetUserDataForSerial(string serial)
        {
            string[] paramNames = null;
            string[] paramValues = null;
            try
            {
                // Two named parameters go to the GetUserDataForSerial service method: "c" and the
                // serial itself.
                paramNames = new string[2];
                paramValues = new string[2];
                paramNames[0] = "c";
                paramValues[0] = "YOUR_LICENSE_SERVICE_KEY";
                paramNames[1] = "serial";
                paramValues[1] = serial;
                return License.QueryWebService("GetUserDataForSerial", paramNames, paramValues);
            }
            catch
            {
                // Any failure is reported as empty user data rather than thrown.
                return "";
            }
        }
        #region "Public Decryption"
        /// <summary>
        /// Derives the key used to decrypt service replies.
        /// </summary>
        /// <returns></returns>
        private static byte[] getLicenseKey()
        {
            // Derives the same bytes on every call, as the key has to match the one used to
            // encrypt the service replies.
            var encoding = new System.Text.UTF8Encoding();
            var keyString = "YOUR_KEY_PASSPHRASE";
            var saltString = "YOUR_SALT_VALUE";
            byte[] bsalt;
            Rfc2898DeriveBytes bytes;

            bsalt = encoding.GetBytes(saltString);
            // This Rfc2898DeriveBytes constructor uses PBKDF2 with HMAC-SHA1 and 1000 iterations,
            // and throws if the salt is shorter than 8 bytes.
            bytes = new Rfc2898DeriveBytes(keyString, bsalt);
            // Sixteen bytes select AES-128.
            return bytes.GetBytes(16);
        }

        /// <summary>
        /// Decrypts the specified message.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <returns></returns>
        private static string Decrypt(string message)
        {
            byte[] buffer;
            byte[] buffer2;
            MemoryStream stream;
            CryptoStream stream2;
            byte[] buffer3;
            Exception exception;

            try
            {
                // Message must be Base64 text; AesManaged defaults to CBC mode with PKCS7 padding,
                // so the sender has to use the same settings.
                AesManaged managed = new AesManaged();
                buffer = Convert.FromBase64String(message);
                buffer2 = getLicenseKey();
                managed.Key = buffer2;
                // The derived 16 bytes serve as both key and IV, matching the 16-byte AES block.
                managed.IV = buffer2;
                using (stream = new MemoryStream())
                {
                    using (stream2 = new CryptoStream(stream, managed.CreateDecryptor(), CryptoStreamMode.Write))
                    {
                        stream2.Write(buffer, 0, buffer.Length);
                        stream2.Flush();
                        // Closing the CryptoStream decrypts the final block and strips the
                        // padding; ToArray must come after it or the last block would be missing,
                        // and MemoryStream still allows ToArray once closed.
                        stream2.Close();
                        buffer3 = stream.ToArray();
                        return Encoding.UTF8.GetString(buffer3, 0, buffer3.Length);
                    }
                }
            }
            catch (Exception ex)
            {
                exception = ex;
                // Failures such as bad Base64 or bad padding are returned as text starting "Error
                // decrypting." instead of being thrown.
                return ("Error decrypting.\r\n - Method: Decrypt \r\n \r\n - .NET Message: " + exception.Message);
            }
        }

        /// <summary>The licence level from the user data; a licence that is not valid reads as the lowest level.</summary>
        public LicenseType LicenseType { get { return (LicenseType)UserDataNumber("LicenseType"); } }
        #endregion

        #region "Client queries"
        /// <summary>True when the validated licence carries the feature (a value of the Features numbering).</summary>
        public bool HasPremiumFeature(Enum feature)
        {
            // Convert.ToInt32 takes the enum member's numeric value, e.g. a member valued 3 checks
            // feature 3.
            return Allows(Convert.ToInt32(feature));
        }

        public bool IsTrial()
        {
            // A trial licence whose status is not Valid reads as not trial.
            return License.Status == LicenseStatus.Valid && License.IsTrialLicense();
        }

        public string GetExpirationDate()
        {
            // Formatted with the current culture's short date pattern; the licence status is not
            // checked first.
            return License.DateExpires.ToShortDateString();
        }

        /// <summary>The version of the licensed program (the running application).</summary>
        public string GetProductVersion()
        {
            // GetEntryAssembly is null when managed code is entered from an unmanaged host, so
            // this assembly's version is used instead.
            System.Reflection.Assembly program = System.Reflection.Assembly.GetEntryAssembly() ?? typeof(ProductLicense).Assembly;
            return program.GetName().Version.ToString();
        }

        /// <summary>The feature flags the licence's user data sets, comma separated.</summary>
        public string GetPremiumFeaturesString()
        {
            // Lists the set flags in a fixed order, e.g. FullDbSupport and WebLink give "Full
            // Database Support, WebLink"; no flags give an empty string, and Perpetual is never
            // listed.
            List<string> features = new List<string>();
            if (AdvancedCalculations) features.Add("Advanced Calculations");
            if (FaultLocationTool) features.Add("Fault Location Tool");
            if (FullDbSupport) features.Add("Full Database Support");
            if (PresentationOutput) features.Add("Presentation Output");
            if (WebLink) features.Add("WebLink");
            return string.Join(", ", features);
        }

        /// <summary>The licensed application, as the licence dialogs title it.</summary>
        public ApplicationInfo ApplicationInfo
        {
            // Built anew from ProductName on each read, so later ProductName changes show through.
            get { return new ApplicationInfo(ProductName); }
        }
        #endregion

        /// <summary>What the licence allows the source wizard.</summary>
        public ProductLicenseInfo Info { get { return new ProductLicenseInfo(this); } }
    }
}
