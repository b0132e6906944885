using System;
using System.Diagnostics.CodeAnalysis;
using System.CodeDom.Compiler;
using System.Configuration;
using EmbeddedResources;


namespace DraraLix.BaseData.Properties {
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "12.0.0.0")]
    internal sealed class Settings : global::System.Configuration.ApplicationSettingsBase {
		
		private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        #region // ***************************************************************
        #region // Members -- Instance

        public static Settings Default
        { // Accessor -----------
            get
            { // Get ------------
                try
                {

                    return defaultInstance;

                } // Try ------
                catch (Exception ex)
                { // Catch ----
                    ExceptionReporter.OnException(ex); throw;
                } // Catch ----
            } // Get -----------
        } // ----------------
        #endregion // --------------------------------------------------------------
        #endregion // --------------------------------------------------------------
    }
}
