/*
 * Builds folder paths for the application. Three of them put a subfolder named by a resource
 * string under the machine-wide common application data folder, and two return a resource string
 * unchanged. Each method logs any exception and rethrows it, so callers still see the failure.
 */
using System;
using System.IO;
using Support;

namespace DraraLix.Common.Helpers;

public static class DraraLixDirectories
{
	public static string GetApplicationDataDir()
	{
		try
		{
			return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), ResourceLoader.GetString(1));
		}
		catch (Exception ex)
		{
			ExceptionLogger.Log(ex);
			throw;
		}
	}

	public static string GetApplicationDeviceDataDir()
	{
		string path = default(string);
		try
		{
			path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), ResourceLoader.GetString(60));
			// If the entry assembly's name equals resource string 155, that name becomes the last
			// folder of the path. Otherwise resource string 160 is used.
			if (string.Equals(EntryAssembly.GetCurrent().GetName().Name, ResourceLoader.GetString(155)))
			{
				path = Path.Combine(path, EntryAssembly.GetCurrent().GetName().Name);
			}
			else
			{
				path = Path.Combine(path, ResourceLoader.GetString(160));
			}
			return path;
		}
		catch (Exception ex)
		{
			// path holds whatever was built before the failure, or null if the first Combine
			// threw, and it is logged with the exception.
			ExceptionLogger.LogWithData(ex, path);
			throw;
		}
	}

	public static string GetUserSettingsDir()
	{
		try
		{
			return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), ResourceLoader.GetString(165));
		}
		catch (Exception ex)
		{
			ExceptionLogger.Log(ex);
			throw;
		}
	}

	public static string GetIconsDir()
	{
		try
		{
			// Not combined with any base folder. Whatever the resource holds, relative or
			// absolute, is what callers get.
			return ResourceLoader.GetString(250);
		}
		catch (Exception ex)
		{
			ExceptionLogger.Log(ex);
			throw;
		}
	}

	public static string GetImagesDir()
	{
		try
		{
			return ResourceLoader.GetString(359);
		}
		catch (Exception ex)
		{
			ExceptionLogger.Log(ex);
			throw;
		}
	}
}
