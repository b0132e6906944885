// Stand-in for LogicNP.CryptoLicensing, the commercial licensing library and its licence service,
// which are not served. It stands for the licence server and therefore always refuses: no licence
// code verifies, no serial is accepted, no feature is present and no status counts as valid.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace LogicNP.CryptoLicensing
{
    public enum LicenseStorageMode
    {
        None,
        ToFile,
        ToRegistry
    }

    public enum SerialValidationResult
    {
        Success,
        NotASerial,
        Failed
    }

    public enum LicenseStatus
    {
        Valid,
        OK,
        FullVersionOK,
        NotValidated,
        SignatureInvalid,
        Expired,
        TrialLicense,
        UsageDaysExceeded,
        UniqueUsageDaysExceeded,
        ExecutionsExceeded,
        RunTimeExceeded,
        CumulativeRunTimeExceeded,
        InstancesExceeded,
        LicenseStoragePermissionDenied,
        HostAssemblyDifferent,
        CryptoLicensingModuleTampered,
        DomainInvalid,
        LicenseServerMachineCodeInvalid,
        RemoteSessionDetected,
        FormatInvalid,
        DateRollbackDetected,
        Deactivated,
        LicenseAlreadyActivated,
        LicenseLimitationExpired,
        LocalTimeInvalid,
        ServiceNotificationFailed,
        StrongNameVerificationFailed,
        MachineCodeInvalid,
        DebuggerDetected,
        GenericFailure,
        EvaluationlTampered,
        RemainingUsesExpired,
        LicenseDetailsChanged
    }

    public class CryptoLicense
    {
        private readonly Dictionary<LicenseStatus, Exception> statusExceptions = new Dictionary<LicenseStatus, Exception>();

        public string ValidationKey { get; set; }

        public string LicenseCode { get; set; }

        public LicenseStorageMode StorageMode { get; set; }

        public string FileStoragePath { get; set; }

        /// <summary>Address of the licence service; the stand-in contacts nothing.</summary>
        public string LicenseServiceURL { get; set; } = "http://localhost/LicenseService";

        /// <summary>No code verifies here: without one the licence is not validated, with one its signature fails.</summary>
        public LicenseStatus Status
        {
            get
            {
                LicenseStatus status = string.IsNullOrEmpty(this.LicenseCode) ? LicenseStatus.NotValidated : LicenseStatus.SignatureInvalid;
                if (!this.statusExceptions.ContainsKey(status))
                {
                    this.statusExceptions[status] = new InvalidOperationException(status == LicenseStatus.NotValidated
                        ? "No licence has been validated by the licence service."
                        : "The licence code could not be verified.");
                }
                return status;
            }
        }

        public bool HasUserData
        {
            get { return false; }
        }

        public Hashtable ParseUserData(string separator)
        {
            return new Hashtable();
        }

        public string QueryWebService(string methodName, string[] paramNames, string[] paramValues)
        {
            throw new InvalidOperationException("The licence service refused the request '" + methodName + "'.");
        }

        public SerialValidationResult GetLicenseFromSerial(string serial)
        {
            return this.GetLicenseFromSerial(serial, null);
        }

        public SerialValidationResult GetLicenseFromSerial(string serial, string userData)
        {
            if (string.IsNullOrWhiteSpace(serial))
            {
                return SerialValidationResult.NotASerial;
            }
            this.statusExceptions[LicenseStatus.NotValidated] = new InvalidOperationException("The licence service refused the serial number.");
            return SerialValidationResult.Failed;
        }

        public Exception GetStatusException(LicenseStatus status)
        {
            Exception exception;
            return this.statusExceptions.TryGetValue(status, out exception) ? exception : null;
        }

        /// <summary>Removes the stored licence: the code, and its file when the licence is stored in one.</summary>
        public bool Remove()
        {
            this.LicenseCode = null;
            if (this.StorageMode == LicenseStorageMode.ToFile && !string.IsNullOrEmpty(this.FileStoragePath) && File.Exists(this.FileStoragePath))
            {
                File.Delete(this.FileStoragePath);
            }
            return true;
        }

        /// <summary>The service refuses deactivation: there is no code to hand back.</summary>
        public string Deactivate()
        {
            return "";
        }

        /// <summary>A licence that was never valid has nothing to deactivate.</summary>
        public string DeactivateLocally()
        {
            return "";
        }

        /// <summary>No licence was validated, so it carries no feature.</summary>
        public bool IsFeaturePresentEx(int feature)
        {
            return false;
        }

        public LicenseStatus GetLicenseStatus()
        {
            return this.Status;
        }

        /// <summary>Only a validated licence can be a trial licence.</summary>
        public bool IsTrialLicense()
        {
            return false;
        }

        public bool IsTrialProduct()
        {
            return false;
        }

        /// <summary>Only a validated licence names a client product.</summary>
        public bool HasClientProduct()
        {
            return false;
        }

        public string GetClientProductName()
        {
            return null;
        }

        /// <summary>Removes the stored licence; with a storage mode other than None only from that storage.</summary>
        public bool Delete(LicenseStorageMode storageMode)
        {
            return this.Remove();
        }

        public string GetLocalMachineCodeAsString()
        {
            using (SHA1 sha = SHA1.Create())
            {
                byte[] hash = sha.ComputeHash(Encoding.UTF8.GetBytes(Environment.MachineName + "|" + Environment.ProcessorCount));
                return Convert.ToBase64String(hash, 0, 12);
            }
        }

        /// <summary>Only a validated licence has an expiry date.</summary>
        public DateTime DateExpires
        {
            get { return DateTime.MinValue; }
        }

        /// <summary>No licence was validated, so no functionality of the application is active.</summary>
        public bool IsAppFunctionalityActive(Enum functionality)
        {
            return false;
        }

        /// <summary>Only a validated licence can be one of a native client.</summary>
        public bool IsNativeClient()
        {
            return false;
        }

        public string ConfigInitialFile { get; private set; }

        public string ConfigFileLocation { get; private set; }

        /// <summary>The configuration is local when no other location (a registry path) was given.</summary>
        public bool IsLocalConfig()
        {
            return string.IsNullOrEmpty(this.ConfigFileLocation);
        }

        public void SetLicenseStorageMode(LicenseStorageMode storageMode)
        {
            this.StorageMode = storageMode;
        }

        public void SetLicenseKeyFileLocation(string path)
        {
            this.FileStoragePath = path;
        }

        public void SetConfigInitialFile(string file)
        {
            this.ConfigInitialFile = file;
        }

        public void SetConfigFileLocation(string location)
        {
            this.ConfigFileLocation = location;
        }

        /// <summary>Writes the licence code to the file.</summary>
        public void Serialize(string file)
        {
            System.IO.File.WriteAllText(file, this.LicenseCode ?? "");
        }

        /// <summary>Reads the licence code from the storage file; true when the licence is then valid, which it never is here.</summary>
        public bool LoadLicense()
        {
            if (this.StorageMode == LicenseStorageMode.ToFile && System.IO.File.Exists(this.FileStoragePath))
                this.LicenseCode = System.IO.File.ReadAllText(this.FileStoragePath);
            return this.Status == LicenseStatus.Valid;
        }
    }
}
