/*
 * Builds the folder paths the application uses. Three of the methods join the machine-wide common
 * application data folder with one fixed subfolder, and the icon and image methods return fixed
 * relative paths. Each method logs any exception through ExceptionLogger with its inputs and then
 * rethrows it, so callers still see the original failure. None of the methods creates a directory;
 * they only compute path strings.
 */
using App.Markers;
using System;
using System.IO;
using System.Reflection;

namespace DraraLix.Common.Helpers
{

    /// <summary>
    /// This class provides common functionalitys for Draralix directories
    /// </summary>
    public static class DraraLixDirectories
    {

        /// <summary>
        /// Gets the application data dir.
        /// </summary>
        /// <returns>String.</returns>
        public static string GetApplicationDataDir()
        {
            // Returns the same value as GetUserSettingsDir: the common application data folder
            // joined with the same fixed subfolder name.
            try
            {
                return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "PRIBENIA");
            }
            catch (Exception ex)
            {
                ExceptionLogger.Log(ex);
                throw;
            }
        }

        /// <summary>
        /// Gets the application device data dir.
        /// </summary>
        /// <returns>String.</returns>
        public static string GetApplicationDeviceDataDir()
        {
            string dataFolder = default(string);

            try
            {
                dataFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "PRIBENIA");
                // The subfolder depends on which executable started the process. When the entry
                // assembly is named DeviceDataApp, that name becomes the last path segment; every
                // other host shares the EDL subfolder.
                if (Assembly.GetEntryAssembly().GetName().Name.Equals("DeviceDataApp"))
                {
                    dataFolder = Path.Combine(dataFolder, Assembly.GetEntryAssembly().GetName().Name);
                }
                else
                {
                    dataFolder = Path.Combine(dataFolder, "EDL");
                }
                return dataFolder;
            }
            catch (Exception ex)
            {
                // dataFolder is logged so that a failure after the first Combine still records the
                // partial path reached so far.
                ExceptionLogger.Log(ex, dataFolder);
                throw;
            }
        }

        /// <summary>
        /// Получаем директорию размещения настроек пользователя
        /// </summary>
        public static string GetUserSettingsDir()
        {
            try
            {
                return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "PRIBENIA");
            }
            catch (Exception ex)
            {
                ExceptionLogger.Log(ex);
                throw;
            }
        }

        /// <summary>
        /// Функция возвращает путь к иконкам
        /// </summary>
        /// <returns>System.String.</returns>
        public static string GetIconsDir()
        {
            try
            {
                // This is a relative path, so it is resolved against the process's current working
                // directory when used, not against the executable's folder. The image path below
                // follows the same rule.
                return @"..\..\Icons";
            }
            catch (Exception ex)
            {
                ExceptionLogger.Log(ex);
                throw;
            }
        }

        /// <summary>
        /// Функция восвращает путь к директории с картинками
        /// </summary>
        /// <returns>System.String.</returns>
        public static string GetImagesDir()
        {
            try
            {
                return @"..\..\Image";
            }
            catch (Exception ex)
            {
                ExceptionLogger.Log(ex);
                throw;
            }
        }

    }

}
