/*
 * Switches the current thread's culture and UI culture to one of a fixed set of culture codes,
 * matched after lowercasing, while keeping the number and date formats the thread had before the
 * call. Plain "en" and any unlisted code leave the thread unchanged, and unlisted codes also write
 * a warning to the event log. After a switch, the new UI culture also becomes the default UI
 * culture for new threads. Any exception is logged with the input and rethrown.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.Threading;

namespace DraraLix.DataLayer.Helpers
{
    /// <summary>
    /// Sets the current Culture for the application thread at runtime.
    /// </summary>
    public static class CultureChangeHelper
    {
        /// <summary>
        /// Changes the <see cref="CultureInfo"/> to the provided culture
        /// String must match a Culture code from <see cref="CultureInfo"/>
        /// Reference: https://msdn.microsoft.com/en-us/library/ee825488(v=cs.20).aspx
        /// </summary>
        /// <param name="culture">Culture code</param>
        public static void ChangeCulture(string culture)
        {
            // Starts true so every matched case except "en" counts as a change; the branches that
            // leave the culture alone clear it.
            bool changed = true;
            // Captured before the switch because the assignments below replace the thread's
            // culture, and its formats are copied back afterwards.
            CultureInfo defaultCulture = Thread.CurrentThread.CurrentCulture;

            try
            {
                // A null culture throws here, and the catch logs and rethrows it. Lowercasing lets
                // "EN-US" and "en-us" reach the same case.
                switch (culture.ToLower())
                {
                    //english cultures
                    case "en":
                        changed = false;
                        break;
                    case "en-us":
                        // One instance is assigned to both properties, so format changes made
                        // through either one are seen by the other.
                        Thread.CurrentThread.CurrentCulture = Thread.CurrentThread.CurrentUICulture = new CultureInfo("en-us");
                        break;
                    case "en-gb":
                        Thread.CurrentThread.CurrentCulture = Thread.CurrentThread.CurrentUICulture = new CultureInfo("en-gb");
                        break;

                    //arabic cultures
                    case "ar-eg":
                        Thread.CurrentThread.CurrentCulture = Thread.CurrentThread.CurrentUICulture = new CultureInfo("ar-eg");
                        break;
                    case "ar-sa":
                        Thread.CurrentThread.CurrentCulture = Thread.CurrentThread.CurrentUICulture = new CultureInfo("ar-sa");
                        break;

                    //french cultures
                    case "fr-fr":
                        Thread.CurrentThread.CurrentCulture = Thread.CurrentThread.CurrentUICulture = new CultureInfo("fr-fr");
                        break;
                    case "fr-be":
                        Thread.CurrentThread.CurrentCulture = Thread.CurrentThread.CurrentUICulture = new CultureInfo("fr-be");
                        break;
                    case "fr-ca":
                        Thread.CurrentThread.CurrentCulture = Thread.CurrentThread.CurrentUICulture = new CultureInfo("fr-ca");
                        break;
                    case "xx-xx":
                        Thread.CurrentThread.CurrentCulture = Thread.CurrentThread.CurrentUICulture = new CultureInfo("xx-xx");
                        break;

                    // An unlisted code, e.g. "de-de", lands here: nothing changes and only a
                    // warning is logged.
                    default:
                        LogHelper.WriteEventLog(
                            "SUCCESS: culture as the default english culture",
                            string.Empty,
                            EventLogEntryType.Warning,
                            100);

                        changed = false;
                        break;
                }

                if (changed)
                {
                    // Example: if the thread was en-us and is switched to fr-fr, numbers and dates
                    // still format as en-us while the culture itself reports French.
                    Thread.CurrentThread.CurrentCulture.NumberFormat = Thread.CurrentThread.CurrentUICulture.NumberFormat = defaultCulture.NumberFormat;
                    Thread.CurrentThread.CurrentCulture.DateTimeFormat = Thread.CurrentThread.CurrentUICulture.DateTimeFormat = defaultCulture.DateTimeFormat;

                    // Only the UI culture is published as the process-wide default; the default
                    // formatting culture is not set here.
                    CultureInfo.DefaultThreadCurrentUICulture = Thread.CurrentThread.CurrentUICulture;
                }
            }
            catch (Exception ex)
            {
                LogHelper.AddError(ex, culture, changed, defaultCulture);
                throw;
            }
        }
    }
}
