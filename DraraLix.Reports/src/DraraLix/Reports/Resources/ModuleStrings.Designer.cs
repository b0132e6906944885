namespace DraraLix.Reports.Resources {
    // ReSharper disable InconsistentNaming
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public class ModuleStrings {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal ModuleStrings() {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if ((resourceMan == null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("DraraLix.Reports.Resources.ModuleStrings", typeof(ModuleStrings).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        public static string buttonCancelContent {
            get {
                return ResourceManager.GetString("buttonCancelContent", resourceCulture);
            }
        }
        
        public static string buttonOkContent {
            get {
                return ResourceManager.GetString("buttonOkContent", resourceCulture);
            }
        }
        
        public static string dialogReportImportWarningTitle {
            get {
                return ResourceManager.GetString("dialogReportImportWarningTitle", resourceCulture);
            }
        }
        
        public static string dialogReportSaveWarningTitle {
            get {
                return ResourceManager.GetString("dialogReportSaveWarningTitle", resourceCulture);
            }
        }
        
        public static string dialogReportViewerLoadingErrorMessage {
            get {
                return ResourceManager.GetString("dialogReportViewerLoadingErrorMessage", resourceCulture);
            }
        }
        
        public static string dialogReportViewerLoadingWarningTitle {
            get {
                return ResourceManager.GetString("dialogReportViewerLoadingWarningTitle", resourceCulture);
            }
        }
        
        public static string dialogReportViewerParameterDoesNotExist {
            get {
                return ResourceManager.GetString("dialogReportViewerParameterDoesNotExist", resourceCulture);
            }
        }
        
        public static string MainReportViewModel_ReportSelectionChanged_Selected_report_changed {
            get {
                return ResourceManager.GetString("MainReportViewModel_ReportSelectionChanged_Selected_report_changed", resourceCulture);
            }
        }
        
        public static string messageTitleError {
            get {
                return ResourceManager.GetString("messageTitleError", resourceCulture);
            }
        }
        
        public static string messageTitleLoadingData {
            get {
                return ResourceManager.GetString("messageTitleLoadingData", resourceCulture);
            }
        }
        
        public static string messageTitleSelectedReportChanged {
            get {
                return ResourceManager.GetString("messageTitleSelectedReportChanged", resourceCulture);
            }
        }
        
        public static string screenOpenDialogLabelDescription {
            get {
                return ResourceManager.GetString("screenOpenDialogLabelDescription", resourceCulture);
            }
        }
        
        public static string screenOpenDialogLabelTitle {
            get {
                return ResourceManager.GetString("screenOpenDialogLabelTitle", resourceCulture);
            }
        }
        
        public static string screenOpenDialogLabelVersion {
            get {
                return ResourceManager.GetString("screenOpenDialogLabelVersion", resourceCulture);
            }
        }
        
        public static string screenSaveDialogLabelDescription {
            get {
                return ResourceManager.GetString("screenSaveDialogLabelDescription", resourceCulture);
            }
        }
        
        public static string screenSaveDialogLabelTitle {
            get {
                return ResourceManager.GetString("screenSaveDialogLabelTitle", resourceCulture);
            }
        }
        
        public static string screenSaveDialogLabelVersion {
            get {
                return ResourceManager.GetString("screenSaveDialogLabelVersion", resourceCulture);
            }
        }
    }
}
