namespace DraraLix.BaseData
{
    /// <summary>
    /// The texts of the serial-port and log screens' messages (Strings.resx), read for the current UI culture.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Strings
    {
        private static System.Resources.ResourceManager resourceMan;

        internal static System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (ReferenceEquals(resourceMan, null))
                    resourceMan = new System.Resources.ResourceManager("DraraLix.BaseData.Strings", typeof(Strings).Assembly);
                return resourceMan;
            }
        }

        internal static System.Globalization.CultureInfo Culture { get; set; }

        internal static string ConfirmDelete
        {
            get { return ResourceManager.GetString("ConfirmDelete", Culture); }
        }

        internal static string ErrorDuringLoading
        {
            get { return ResourceManager.GetString("ErrorDuringLoading", Culture); }
        }

        internal static string NameUsedByOtherSerialPortErrorMessage
        {
            get { return ResourceManager.GetString("NameUsedByOtherSerialPortErrorMessage", Culture); }
        }

        internal static string NameUsedByOtherSerialPortErrorTitle
        {
            get { return ResourceManager.GetString("NameUsedByOtherSerialPortErrorTitle", Culture); }
        }

        internal static string NewSerialPortName
        {
            get { return ResourceManager.GetString("NewSerialPortName", Culture); }
        }

        internal static string Question
        {
            get { return ResourceManager.GetString("Question", Culture); }
        }

        internal static string UsedInSourceErrorMessage
        {
            get { return ResourceManager.GetString("UsedInSourceErrorMessage", Culture); }
        }

        internal static string UsedInSourceErrorTitle
        {
            get { return ResourceManager.GetString("UsedInSourceErrorTitle", Culture); }
        }

        internal static string ViewModelCancelErrorMesasge
        {
            get { return ResourceManager.GetString("ViewModelCancelErrorMesasge", Culture); }
        }

        internal static string ViewModelOkErrorMesasge
        {
            get { return ResourceManager.GetString("ViewModelOkErrorMesasge", Culture); }
        }

        internal static string ViewModelRefreshingErrorMesasge
        {
            get { return ResourceManager.GetString("ViewModelRefreshingErrorMesasge", Culture); }
        }

        internal static string ViewModelRowSelectionChangedErrorMesasge
        {
            get { return ResourceManager.GetString("ViewModelRowSelectionChangedErrorMesasge", Culture); }
        }

        internal static string ViewModelSaveErrorMesasge
        {
            get { return ResourceManager.GetString("ViewModelSaveErrorMesasge", Culture); }
        }
    }
}
