using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using DraraLix.DataLayer.EfClasses;
using DraraLix.Licensing;

namespace DraraLix.DataLayer.Helpers
{
    /// <summary>
    /// Provides for various methods and sets of information to assist in license validation.
    /// </summary>
    public static class LicenseValidator
    {
        #region [ Members ]

        // Fields
        private static readonly Mutex mutex = new Mutex();

        #endregion

        #region [ Methods ]

        /// <summary>
        /// Sums the number of licensing points of the active sources whose groups are active, according to
        /// their model, the number of their active channels and whether they are power quality devices.
        /// It initializes a <see cref="DraraLixDbContext"/> context to perform read operations on the data source.
        /// It is a read lock operation.
        /// </summary>
        /// <param name="errorMesg">If any error occurs when sum up the number, an error message is returned to the calling method. Empty is returned otherwise. </param>
        /// <returns>The total number of licensing points.</returns>
        public static int CalculateNumberOfPoints(out string errorMesg)
        {
            int numberOfPoints = 0;
            DraraLixDbContext dbContext = null;

            try
            {
                numberOfPoints = 0;
                errorMesg = "";

                try
                {
                    // Counting runs under the shared mutex, so it is serialized with the license
                    // checks in this class.
                    Lock();

                    // The context is disposed when the using block ends, including on an
                    // exception.
                    using (dbContext = new DraraLixDbContext())
                    {
                        // Only active sources are counted, and each one contributes its model, its
                        // count of active channels and its power quality flag.
                        var result = dbContext.Sources
                            .Where(s => s.IsActive
                                && (s.Group == null || s.Group.IsActive)
                                && (s.Group != null && (s.Group.ParentGroup == null || s.Group.ParentGroup.IsActive)))
                            .Select(s => new
                            {
                                s.Model,
                                s.Hostname,
                                s.DeviceAddress,
                                ChannelCount = s.Channels.Count(c => c.IsActive),
                                s.PowerQualityDevice
                            });
                        // AsEnumerable moves the summing into memory, because Entity Framework
                        // cannot translate NumberOfPoints into SQL. Only the projected columns are
                        // fetched from the database. Sum over no rows gives 0.
                        numberOfPoints += result.AsEnumerable().Sum(source => NumberOfPoints(source.Model, source.Hostname ?? source.DeviceAddress.ToString(), source.ChannelCount, source.PowerQualityDevice));
                    }
                }
                catch (Exception ex)
                {
                    // The exception is logged and turned into errorMesg, so the caller receives an
                    // error message instead of an exception.
                    Logger.SwallowException(ex);
                    errorMesg = Logger.LogException(ex);
                    // This matches the 9999 sentinel used with NumberOfPoints, though callers here
                    // detect failure through errorMesg. Any finite license below 10000 points is
                    // exceeded by 9999, so a check made on this count alone fails.
                    numberOfPoints = 9999;  // setting number of points to a large 9999 and send it back, so that checking license number returns false.
                }
            }
            finally
            {
                // Unlock runs in finally, so the mutex is released even when the query throws.
                Unlock();
            }

            return numberOfPoints;
        }

        /// <summary>
        /// Determines whether a new device or source can be added by checking if the total number of set of registers 
        /// when the new device added does not exceed the maximum licensed one.
        /// </summary>
        /// <param name="numberOfLicensedPoints">The total number of licensed set of points.</param>
        /// <param name="model">The device model.</param>
        /// <param name="powerQualityDevice">The device is power quality device or not.</param>
        /// <param name="errorMesg">The message returned when any internal exception happens.</param>
        /// <returns>True if it is qualified for addition of the new device.</returns>
        public static bool CanThisDeviceBeAdded(int numberOfLicensedPoints, string model, bool powerQualityDevice, out string errorMesg)
        {
            int numberOfCurrentlyUsedPoints = 0;
            int numberOfNewPoints = 0;

            try
            {
                // The mutex is held across the nested CalculateNumberOfPoints call. A Mutex can be
                // re-acquired by the thread that already owns it, so the inner Lock does not
                // deadlock. Each WaitOne is matched by its own ReleaseMutex.
                Lock();
                errorMesg = "";

                // A license of 10000 points or more, or of exactly one point, is unlimited.
                if (numberOfLicensedPoints >= 10000 || numberOfLicensedPoints == 1)
                {
                    return true;
                }

                numberOfCurrentlyUsedPoints = CalculateNumberOfPoints(out errorMesg);

                // A failed count means the total is unknown, so the device is refused rather than
                // risking going over the license.
                if (CommonFunctions.ContainsText(errorMesg))
                {
                    return false;
                }

                // A new device is counted with zero channels. A model with a fixed count costs
                // that count. An unknown model costs 10 if it is a power quality device and 0
                // otherwise; its channels are charged later as they are added.
                numberOfNewPoints = NumberOfPoints(model, "", 0, powerQualityDevice);

                // For example, 40 points in use plus 10 new points against a 50 point license
                // gives true. The limit itself is allowed.
                return numberOfCurrentlyUsedPoints + numberOfNewPoints <= numberOfLicensedPoints;
            }
            catch (Exception ex)
            {
                // Any failure refuses the device, and errorMesg carries the logged exception text.
                Logger.SwallowException(ex);
                errorMesg = Logger.LogException(ex);
                return false;
            }
            finally
            {
                Unlock();
            }
        }

        /// <summary>
        /// Determines whether a new channel can be added by checking if the channel is floating one or not.
        /// </summary>
        /// <param name="model">The device model of the new channel.</param>
        /// <returns>True if the new channel is floating one.</returns>
        public static bool CanChannelBeAdded(string model)
        {
            try
            {
                Lock();
                // Probing with 9999 channels tells the two kinds of model apart. A model with a
                // fixed count returns that count, which is never 9999. An unknown or empty model
                // returns 9999 plus nothing, since power quality is passed as false. So true here
                // means the model has a fixed point count.
                return NumberOfPoints(model, "", 9999, false) != 9999;
            }
            catch (Exception ex)
            {
                Logger.SwallowException(ex);
                // On failure the channel is refused.
                return false;
            }
            finally
            {
                Unlock();
            }
        }

        /// <summary>
        /// Determines whether a new channel adds a point, i.e. whether its device model counts points by channel.
        /// </summary>
        /// <param name="model">The device model of the new channel.</param>
        /// <returns>True if the new channel adds a point.</returns>
        public static bool AddChannelPoint(string model)
        {
            try
            {
                Lock();
                // This is the same 9999 probe as in CanChannelBeAdded, read the other way. True
                // means the model counts its points per channel, so each new channel costs a
                // point.
                return (NumberOfPoints(model, "", 9999, false) == 9999);
            }
            catch (Exception ex)
            {
                Logger.SwallowException(ex);
                // On failure the channel is reported as adding no point.
                return false;
            }
            finally
            {
                Unlock();
            }
        }

        /// <summary>
        /// Gets the list of the feature attributes of the license.
        /// </summary>
        /// <param name="license">The license of which the feature attributes are gotten.</param>
        /// <returns>The list of the feature attributes of the license.</returns>
        [System.ComponentModel.Localizable(false)]
        public static List<string> GetFeaturesList(ProductLicense license)
        {
            List<string> features = null;
            string numberOfPointsMessage = "";
            string errorMesg = "";
            int numberOfPoints = 0;

            features = new List<string>();
            features.Add("Advanced Calculations: " + license.AdvancedCalculations);
            features.Add("Fault Location Tool: " + license.FaultLocationTool);
            features.Add("Full Database Support: " + license.FullDbSupport);
            features.Add("");
            features.Add("Maximum Number of Developers: " + license.NumberOfDevelopers);
            features.Add("Maximum Number of Powerquality Sites: " + license.NumberOfPowerquality);
            features.Add("Maximum Number of Reportgeneration Sites: " + license.NumberOfReportGeneration);
            features.Add("");
            features.Add("Perpetual: " + license.Perpetual);
            features.Add("Presentation Output: " + license.PresentationOutput);
            features.Add("WebLink: " + license.WebLink);
            features.Add("");

            if (license.NumberOfPoints >= 10000)
            {
                numberOfPointsMessage = "Infinite";
            }
            else if (license.NumberOfPoints == 1)
            {
                numberOfPointsMessage = "Infinite";
            }
            else
            {
                numberOfPointsMessage = license.NumberOfPoints + "";
            }

            features.Add("Maximum Set of Points: " + numberOfPointsMessage);
            // This call takes the mutex itself, so it can run while no other lock is held.
            numberOfPoints = CalculateNumberOfPoints(out errorMesg);

            // The used count is listed only when counting succeeded, so the 9999 sentinel is never
            // shown as real usage.
            if (!CommonFunctions.ContainsText(errorMesg))
            {
                features.Add(" - Number Of Used Set of Points: " + numberOfPoints);
            }

            return features;
        }
        
        // This lock is used for thread synchronization.
        private static void Lock()
        {
            mutex.WaitOne();
        }
        // This lock is used for thread synchronization.
        private static void Unlock()
        {
            mutex.ReleaseMutex();
        }

        // Gets the number of registers
        private static int NumberOfPoints(string model, string deviceKey, int numberOfChannels, bool powerQualityDevice)
        {
            int i;
            string modelWithoutExp;
            int quality;

            // A null or empty model cannot be looked up, so only the channel count is charged,
            // with no power quality surcharge.
            if (CommonFunctions.ContainsText(model))
            {
                // Strip anything from the first underscore on off the model name.
                if (model.Contains("_"))
                {
                    i = model.IndexOf("_", StringComparison.Ordinal);
                    modelWithoutExp = model.Substring(0, i);
                    model = modelWithoutExp;
                }

                // The upper-cased model is compared, so the lookup ignores the case of the stored
                // model name.
                switch (model.ToUpper())
                {
                    case "BE1CDG240":
                    case "BE1DPS2000":
                    case "MITEA220":
                    case "MITEA240":
                    case "MITMBCV_8":
                    case "MITMBCV_8C":
                    case "MITMBCV_8CR":
                    case "MITMBCV_16":
                    case "MITMBCV_16C":
                    case "MITMBCV_16CR":
                    case "MITMBCV_24C":
                    case "MITMBCV_24CR":
                    case "SEL_274P":
                    case "SEL_351P":
                        return 1;
                    case "CVVR_500N":
                    case "CVVR_500R":
                    case "CVVR_500S":
                    case "MITMBCR_16C":
                    case "MITMBCR_16CR":
                    case "MITMBCR_24C":
                    case "MITMBCR_24CR":
                    case "MODCOMM":
                    case "MODCOMMB":
                    case "PTSY":
                    case "PTSYGMC":
                    case "REGA1A":
                    case "REGA30":
                    case "REGA100":
                    case "REGA220":
                    case "REGA240":
                    case "SEL_587":
                    case "SEL_587RA":
                    case "SEL_587RUSC":
                    case "SEL_587RUSP":
                    case "SEL_587RVR":
                    case "SEL_587SA":
                    case "SEL_587SUSC":
                    case "SEL_587SUSP":
                    case "SEL_587SVR":
                    case "SEL_587VR":
                    case "SETRUP_A":
                    case "SETRUP_P":
                    case "SDBSRA":
                        return 2;
                    case "ES2000":
                    case "ES2000GMC":
                    case "ESE":
                    case "ESEGMC":
                    case "GRIDDOG":
                        return 2;
                    case "MODCOMM2CAP":
                    case "MODCOMM3CAP":
                    case "MODCOMMB2CAP":
                    case "MODCOMMB3CAP":
                        return 2;
                    case "PIROMETERCOMM":
                    case "PIROMETERCOMMB":
                        return 2;
                    case "SEL_2414":
                    case "SEL_2414_2":
                    case "SEL_3010":
                    case "SEL_3354":
                        return 5;
                    case "BYDUALOGIC":
                    case "CEE":
                    case "EEM":
                        return 10;
                    case "EDNTE100E":
                        return 50;
                }

                // Model not in the list above, check further known models for register counts.
                if (model.ToUpper() == "SEL-451")
                {
                    return 2;
                }

                if (model.ToUpper() == "SEL-487E")
                {
                    return 5;
                }

                // Unknown devices calculate number of registers from number of channels plus ten
                // if power quality device
                quality = 0;

                if (powerQualityDevice)
                {
                    quality += 10;
                }

                return quality + numberOfChannels;
            }

            return numberOfChannels;
        }

        #endregion
    }
}
