namespace DraraLix.Runtime.Resources {
    using System;
    
    
    /// <summary>
    ///   Eine stark typisierte Ressourcenklasse zum Suchen von lokalisierten Zeichenfolgen usw.
    /// </summary>
    // Diese Klasse wurde von der StronglyTypedResourceBuilder automatisch generiert
    // -Klasse über ein Tool wie ResGen oder Visual Studio automatisch generiert.
    // Um einen Member hinzuzufügen oder zu entfernen, bearbeiten Sie die .ResX-Datei und führen Sie dann ResGen
    // mit der /str-Option erneut aus, oder Sie erstellen Ihr VS-Projekt neu.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class ModuleStrings {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal ModuleStrings() {
        }
        
        /// <summary>
        ///   Gibt die vom ResourceManager dieser Klasse verwendete zwischengespeicherte ResourceManager-Instanz zurück.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                global::System.Resources.ResourceManager temp = resourceMan;
                if (object.ReferenceEquals(temp, null)) {
                    temp = new global::System.Resources.ResourceManager("DraraLix.Runtime.Resources.ModuleStrings", typeof(ModuleStrings).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Überschreibt die CurrentUICulture-Eigenschaft des aktuellen Threads für alle
        ///   Ressourcenzuordnungen, die diese stark typisierte Ressourcenklasse verwenden.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Info &apos;About DraraLix&apos; ähnelt.
        /// </summary>
        public static string buttonAboutContent {
            get {
                return ResourceManager.GetString("buttonAboutContent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Acknowledge all ähnelt.
        /// </summary>
        public static string buttonAcknownledgeAllContent {
            get {
                return ResourceManager.GetString("buttonAcknownledgeAllContent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Acknowledge ähnelt.
        /// </summary>
        public static string buttonAcknownledgeContent {
            get {
                return ResourceManager.GetString("buttonAcknownledgeContent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Actions ähnelt.
        /// </summary>
        public static string buttonActionsContent {
            get {
                return ResourceManager.GetString("buttonActionsContent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Base data ähnelt.
        /// </summary>
        public static string buttonBaseDataContent {
            get {
                return ResourceManager.GetString("buttonBaseDataContent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Cancel ähnelt.
        /// </summary>
        public static string buttonCancelContent {
            get {
                return ResourceManager.GetString("buttonCancelContent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die History ähnelt.
        /// </summary>
        public static string buttonHistoryContent {
            get {
                return ResourceManager.GetString("buttonHistoryContent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die No ähnelt.
        /// </summary>
        public static string buttonNo {
            get {
                return ResourceManager.GetString("buttonNo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die OK ähnelt.
        /// </summary>
        public static string buttonOkContent {
            get {
                return ResourceManager.GetString("buttonOkContent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Sources ähnelt.
        /// </summary>
        public static string buttonSourcesContent {
            get {
                return ResourceManager.GetString("buttonSourcesContent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Yes ähnelt.
        /// </summary>
        public static string buttonYes {
            get {
                return ResourceManager.GetString("buttonYes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Error: ähnelt.
        /// </summary>
        public static string labelError {
            get {
                return ResourceManager.GetString("labelError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Die Lizenz ist ungültig für die DraraLix - Laufzeitumgebung. {0} ähnelt.
        /// </summary>
        public static string licenseMessageLicenseNotValidForScadaRuntime {
            get {
                return ResourceManager.GetString("licenseMessageLicenseNotValidForScadaRuntime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Action lines ähnelt.
        /// </summary>
        public static string menuActionLines {
            get {
                return ResourceManager.GetString("menuActionLines", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Actions ähnelt.
        /// </summary>
        public static string menuActions {
            get {
                return ResourceManager.GetString("menuActions", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Check and repair ähnelt.
        /// </summary>
        public static string menuCheckAndRepair {
            get {
                return ResourceManager.GetString("menuCheckAndRepair", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Configuration ähnelt.
        /// </summary>
        public static string menuConfiguration {
            get {
                return ResourceManager.GetString("menuConfiguration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Design ähnelt.
        /// </summary>
        public static string menuDesign {
            get {
                return ResourceManager.GetString("menuDesign", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Energy management ähnelt.
        /// </summary>
        public static string menuEnergyManagement {
            get {
                return ResourceManager.GetString("menuEnergyManagement", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Job maintenance ähnelt.
        /// </summary>
        public static string menuJobMaintenance {
            get {
                return ResourceManager.GetString("menuJobMaintenance", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Licenses ähnelt.
        /// </summary>
        public static string menuLicenses {
            get {
                return ResourceManager.GetString("menuLicenses", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Load control ähnelt.
        /// </summary>
        public static string menuLoadControl {
            get {
                return ResourceManager.GetString("menuLoadControl", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Logging ähnelt.
        /// </summary>
        public static string menuLogging {
            get {
                return ResourceManager.GetString("menuLogging", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Overview ähnelt.
        /// </summary>
        public static string menuOverview {
            get {
                return ResourceManager.GetString("menuOverview", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Power quality ähnelt.
        /// </summary>
        public static string menuPowerQuality {
            get {
                return ResourceManager.GetString("menuPowerQuality", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Print ähnelt.
        /// </summary>
        public static string menuPrint {
            get {
                return ResourceManager.GetString("menuPrint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die RCM and ISO ähnelt.
        /// </summary>
        public static string menuRcmAndIso {
            get {
                return ResourceManager.GetString("menuRcmAndIso", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Scada ähnelt.
        /// </summary>
        public static string menuScada {
            get {
                return ResourceManager.GetString("menuScada", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Schedule ähnelt.
        /// </summary>
        public static string menuSchedule {
            get {
                return ResourceManager.GetString("menuSchedule", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Serial ports ähnelt.
        /// </summary>
        public static string menuSerialPorts {
            get {
                return ResourceManager.GetString("menuSerialPorts", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Services ähnelt.
        /// </summary>
        public static string menuServices {
            get {
                return ResourceManager.GetString("menuServices", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Setting ähnelt.
        /// </summary>
        public static string menuSetting {
            get {
                return ResourceManager.GetString("menuSetting", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Settings ähnelt.
        /// </summary>
        public static string menuSettings {
            get {
                return ResourceManager.GetString("menuSettings", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Setup ähnelt.
        /// </summary>
        public static string menuSetup {
            get {
                return ResourceManager.GetString("menuSetup", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Tools ähnelt.
        /// </summary>
        public static string menuTools {
            get {
                return ResourceManager.GetString("menuTools", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die DraraLix cannot be started. Attempts to create a new one failed. Please check your User Account Control Settings or contact the Administrator of your system  &apos;  {0} ähnelt.
        /// </summary>
        public static string messageApplicationWillClose {
            get {
                return ResourceManager.GetString("messageApplicationWillClose", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die DraraLix can not find the requested contextMenuItem in the Folder File {1} for Resource {0}. The requested Menu item is {2} ähnelt.
        /// </summary>
        public static string messageCannotFindMenuItem {
            get {
                return ResourceManager.GetString("messageCannotFindMenuItem", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die The current database version differs from the current model version. To solve this problem you have to migrate the database to the new version (be aware: the data will be lost the data in the database). Version Of the database: {0} Version of the Assembly: {1} Current Model Version: {2} ähnelt.
        /// </summary>
        public static string messageDatabaseDiffersFromModel {
            get {
                return ResourceManager.GetString("messageDatabaseDiffersFromModel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die The following error occurred. &apos;{0}&apos; ähnelt.
        /// </summary>
        public static string messageTheFollowingErrorOccurred {
            get {
                return ResourceManager.GetString("messageTheFollowingErrorOccurred", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Error - cannot continue ähnelt.
        /// </summary>
        public static string messageTitleErrorCannotContinue {
            get {
                return ResourceManager.GetString("messageTitleErrorCannotContinue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Loading Data ähnelt.
        /// </summary>
        public static string messageTitleLoadingData {
            get {
                return ResourceManager.GetString("messageTitleLoadingData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Saving Data ähnelt.
        /// </summary>
        public static string messageTitleSavingData {
            get {
                return ResourceManager.GetString("messageTitleSavingData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die unknown language string ähnelt.
        /// </summary>
        public static string messageUnknownLanguage {
            get {
                return ResourceManager.GetString("messageUnknownLanguage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die DraraLix cannot be started. Attempts to create a new one failed. Please check your User Account Control Settings or contact the Administrator of your system  &apos;  {0} ähnelt.
        /// </summary>
        public static string messageUserAccountControlError {
            get {
                return ResourceManager.GetString("messageUserAccountControlError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Activate Full Version ähnelt.
        /// </summary>
        public static string screenAboutActivateRuntimeLicense {
            get {
                return ResourceManager.GetString("screenAboutActivateRuntimeLicense", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge für den Herstellerhinweis.
        /// </summary>
        public static string screenAboutDeveloped {
            get {
                return ResourceManager.GetString("screenAboutDeveloped", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Show license details ähnelt.
        /// </summary>
        public static string screenAboutShowRuntimeLicense {
            get {
                return ResourceManager.GetString("screenAboutShowRuntimeLicense", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Comment: ähnelt.
        /// </summary>
        public static string screenAddCommentViewLabelComment {
            get {
                return ResourceManager.GetString("screenAddCommentViewLabelComment", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die value: ähnelt.
        /// </summary>
        public static string screenAddCommentViewLabelValue {
            get {
                return ResourceManager.GetString("screenAddCommentViewLabelValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die x-axis (time): ähnelt.
        /// </summary>
        public static string screenAddCommentViewLabelXAxisDate {
            get {
                return ResourceManager.GetString("screenAddCommentViewLabelXAxisDate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die y-axis (value): ähnelt.
        /// </summary>
        public static string screenAddCommentViewLabelYAxis {
            get {
                return ResourceManager.GetString("screenAddCommentViewLabelYAxis", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Available Licenses ähnelt.
        /// </summary>
        public static string screenAddCommentViewTitle {
            get {
                return ResourceManager.GetString("screenAddCommentViewTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die DraraLix - Debug ähnelt.
        /// </summary>
        public static string screenErrorWindowTitle {
            get {
                return ResourceManager.GetString("screenErrorWindowTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Navigate to a corresponding region via the corresponding button from the table above ähnelt.
        /// </summary>
        public static string screenHomeContentText {
            get {
                return ResourceManager.GetString("screenHomeContentText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Hi! Welcome to SCADA software &apos;DraraLix&apos;  This program gives you a set of tools, which you can use to create data loggers, remote controls or even SCADA applications completely customized for your needs! ähnelt.
        /// </summary>
        public static string screenHomeHeaderText {
            get {
                return ResourceManager.GetString("screenHomeHeaderText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Color: ähnelt.
        /// </summary>
        public static string screenSetLimitViewLabelColor {
            get {
                return ResourceManager.GetString("screenSetLimitViewLabelColor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die value: ähnelt.
        /// </summary>
        public static string screenSetLimitViewLabelValue {
            get {
                return ResourceManager.GetString("screenSetLimitViewLabelValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die y-axis (value): ähnelt.
        /// </summary>
        public static string screenSetLimitViewLabelYAxis {
            get {
                return ResourceManager.GetString("screenSetLimitViewLabelYAxis", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Manage limit lines ähnelt.
        /// </summary>
        public static string screenSetLimitViewTitle {
            get {
                return ResourceManager.GetString("screenSetLimitViewTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Toolbar ähnelt.
        /// </summary>
        public static string screenShellLabelToolbar {
            get {
                return ResourceManager.GetString("screenShellLabelToolbar", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die DraraLix ähnelt.
        /// </summary>
        public static string DraraLixVersion {
            get {
                return ResourceManager.GetString("DraraLixVersion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Client license ist connected to this PC ähnelt.
        /// </summary>
        public static string titleClientLicense {
            get {
                return ResourceManager.GetString("titleClientLicense", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Service license is connected to this PC. ähnelt.
        /// </summary>
        public static string titleServiceLicense {
            get {
                return ResourceManager.GetString("titleServiceLicense", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Communication Driver ähnelt.
        /// </summary>
        public static string tooltipStateButtonCommunication {
            get {
                return ResourceManager.GetString("tooltipStateButtonCommunication", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Database ähnelt.
        /// </summary>
        public static string tooltipStateButtonDatabase {
            get {
                return ResourceManager.GetString("tooltipStateButtonDatabase", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die System ähnelt.
        /// </summary>
        public static string tooltipStateButtonSystem {
            get {
                return ResourceManager.GetString("tooltipStateButtonSystem", resourceCulture);
            }
        }
    }
}
