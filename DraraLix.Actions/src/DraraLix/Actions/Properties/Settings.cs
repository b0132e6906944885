using App.Core;
using System;
using System.CodeDom.Compiler;
using System.Configuration;

namespace DraraLix.Actions.Properties
{
	[GeneratedCode("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "12.0.0.0")]
	internal sealed class Settings : ApplicationSettingsBase
	{
		private static Settings defaultInstance = (Settings)SettingsBase.Synchronized(new Settings());

		public static Settings Default
		{
			get
			{
				try
				{
					return Settings.defaultInstance;
				}
				catch (Exception e)
				{
					ExceptionLogger.Report(e);
					throw;
				}
			}
		}

		public Settings()
		{
		}
	}
}
