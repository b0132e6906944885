/*
 * Fills the EN50160 report model step by step from a UserSelection. Build stores the selection,
 * checks the observation window, derives the expected record counts, then runs each selected
 * section builder in a fixed order while reporting progress. A shared success flag gates every
 * later section, so once one builder fails the remaining ones are skipped. From the
 * parameter-trend section onward, a skipped section adds placeholder rows to Report instead.
 * Errors go either to eventAggregator or into _errorBuilder, which the out-string overload resets
 * and returns. The device-information and measurement-system builders copy fields from the first
 * observation, the source and the connection settings into _observationParameter.
 */
using System;
using System.ComponentModel;
using System.Text;
using DraraLix.DataLayer.Helpers;
using DraraLix.DataLayer.DataClasses;
using DraraLix.Common.Classes;

namespace DraraLix.Common.Helpers
{
    public partial class En50160Builder
    {
        #region Build
        /// <summary>
        ///     Verilen seçim koşullarına sahip modeli hazırlar.
        /// </summary>
        /// <param name="selection">EN50160 test işleminde olması gereken seçimler.</param>
        /// <returns><c>true</c> for success; <c>false</c> otherwise.</returns>
        public bool Build(UserSelection selection)
        {
            // Exceptions that escape a section builder or an event handler land in the catch
            // below, which reports them and makes Build return false.
            try
            {
                if (_traceEnabled)
                {
                    Logger.SendFinalInformation("#Build Started");
                }

                // The selection is attached to the shared parameter object before any section
                // runs.
                _observationParameter.UserSelection = selection;

                // The main progress values are fixed milestones announced before each section (0,
                // 3, 5, 10 … 100), not measured work.
                OnMainProgressChanged(new ProgressChangedEventArgs(0, null));
                OnTaskChanged(new PropertyChangedEventArgs(Resources.CheckSelection));
                // CheckSelection only raises a Not7Days status for a short window. It does not
                // stop the build.
                CheckSelection();
                // This sets the day count and expected record counts before any section builder
                // runs.
                CalculateExpectedNumberOfRecords();

                OnMainProgressChanged(new ProgressChangedEventArgs(3, null));
                OnTaskChanged(new PropertyChangedEventArgs(Resources.DeviceInformation));
                // success starts true, so later sections still run when device information is not
                // selected.
                var success = true;
                if (selection.DeviceInformation) success = BuildDeviceInformation();

                OnMainProgressChanged(new ProgressChangedEventArgs(5, null));
                OnTaskChanged(new PropertyChangedEventArgs(Resources.MeasurementSystem));
                if (selection.MeasurementSystem)
                {
                    // When an earlier section has failed, this section and the next three are
                    // skipped without adding any placeholder rows.
                    if (success) success = BuildMeasurementSystem();
                }

                OnMainProgressChanged(new ProgressChangedEventArgs(10, null));
                OnTaskChanged(new PropertyChangedEventArgs(Resources.SummaryTable));
                if (selection.RecordingIntervals)
                {
                    if (success) success = BuildRecordingIntervals();
                }

                OnMainProgressChanged(new ProgressChangedEventArgs(15, null));
                OnTaskChanged(new PropertyChangedEventArgs(Resources.AggregatedInterruptSummaryTable));
                if (selection.LimitValues)
                {
                    if (success) success = BuildLimitValues();
                }

                OnMainProgressChanged(new ProgressChangedEventArgs(20, null));
                OnTaskChanged(new PropertyChangedEventArgs(Resources.ProceduralInformation));
                if (selection.SummaryValues)
                {
                    // Only the OnlyHarmonics flag is passed on, not the whole selection.
                    if (success) success = BuildSummaryValues(selection.OnlyHarmonics);
                }

                OnMainProgressChanged(new ProgressChangedEventArgs(30, null));
                OnTaskChanged(new PropertyChangedEventArgs(Resources.ParameterTrendChart));
                // The else branch runs when the section is unselected and also when an earlier
                // section failed. Either way, the profile and limit rows below are added from the
                // configured limits.
                if (success && selection.PowerFrequency)
                {
                    // CBM PQ devices use their own power-frequency builder. The choice is fixed by
                    // _isCbmPqDevice.
                    success = _isCbmPqDevice
                        ? BuildPowerFrequencyCbm(selection)
                        : BuildPowerFrequency(selection);
                }
                else
                {
                    // The profile row and the limit row take the same lower, upper and tolerance
                    // values from Limits, with null as the second argument.
                    Report.Rows.Add(CreateProfileRow("Parameter trend profile", null,
                        _observationParameter.Limits.ParameterTrendLower,
                        _observationParameter.Limits.ParameterTrendUpper,
                        _observationParameter.Limits.ParameterTrendLowerTolerance,
                        _observationParameter.Limits.ParameterTrendUpperTolerance));
                    Report.Rows.Add(CreateLimitRow("Parameter trend limit", null,
                        _observationParameter.Limits.ParameterTrendLower,
                        _observationParameter.Limits.ParameterTrendUpper,
                        _observationParameter.Limits.ParameterTrendLowerTolerance,
                        _observationParameter.Limits.ParameterTrendUpperTolerance));
                }

                OnMainProgressChanged(new ProgressChangedEventArgs(40, null));
                OnTaskChanged(new PropertyChangedEventArgs(Resources.AggregatedMeasurementSummaryTable));
                // Same pattern as above: the section runs only if it is selected and nothing has
                // failed. Otherwise placeholder rows built from the aggregated-measurement limits
                // are added.
                if (success && selection.VoltageVariations)
                {
                    success = BuildVoltageVariations(selection);
                }
                else
                {
                    Report.Rows.Add(CreateProfileRow("Aggregated measurement profile", null,
                        _observationParameter.Limits.AggregatedMeasurementLower,
                        _observationParameter.Limits.AggregatedMeasurementUpper,
                        _observationParameter.Limits.AggregatedMeasurementLowerTolerance,
                        _observationParameter.Limits.AggregatedMeasurementUpperTolerance));
                    Report.Rows.Add(CreateLimitRow("Aggregated measurement limit", null,
                        _observationParameter.Limits.AggregatedMeasurementLower,
                        _observationParameter.Limits.AggregatedMeasurementUpper,
                        _observationParameter.Limits.AggregatedMeasurementLowerTolerance,
                        _observationParameter.Limits.AggregatedMeasurementUpperTolerance));
                }

                OnMainProgressChanged(new ProgressChangedEventArgs(50, null));
                OnTaskChanged(new PropertyChangedEventArgs(Resources.EventDurationCurveAmplitudeRise));
                // Runs the flicker builder under the same gating. The fallback rows use the
                // amplitude-rise limits.
                if (success && selection.Flicker)
                {
                    success = BuildLongTermFlicker(selection);
                }
                else
                {
                    Report.Rows.Add(CreateProfileRow("Amplitude rise profile", null,
                        _observationParameter.Limits.AmplitudeRiseLower,
                        _observationParameter.Limits.AmplitudeRiseUpper,
                        _observationParameter.Limits.AmplitudeRiseLowerTolerance,
                        _observationParameter.Limits.AmplitudeRiseUpperTolerance));
                    Report.Rows.Add(CreateLimitRow("Amplitude rise limit", null,
                        _observationParameter.Limits.AmplitudeRiseLower,
                        _observationParameter.Limits.AmplitudeRiseUpper,
                        _observationParameter.Limits.AmplitudeRiseLowerTolerance,
                        _observationParameter.Limits.AmplitudeRiseUpperTolerance));
                }

                OnMainProgressChanged(new ProgressChangedEventArgs(60, null));
                OnTaskChanged(new PropertyChangedEventArgs(Resources.EventDurationCurveAmplitudeDip));
                // Runs the imbalance builder under the same gating. The fallback rows use the
                // amplitude-dip limits.
                if (success && selection.VoltageImbalance)
                {
                    success = BuildVoltageImbalance(selection);
                }
                else
                {
                    Report.Rows.Add(CreateProfileRow("Amplitude dip profile", null,
                        _observationParameter.Limits.AmplitudeDipLower,
                        _observationParameter.Limits.AmplitudeDipUpper,
                        _observationParameter.Limits.AmplitudeDipLowerTolerance,
                        _observationParameter.Limits.AmplitudeDipUpperTolerance));
                    Report.Rows.Add(CreateLimitRow("Amplitude dip limit", null,
                        _observationParameter.Limits.AmplitudeDipLower,
                        _observationParameter.Limits.AmplitudeDipUpper,
                        _observationParameter.Limits.AmplitudeDipLowerTolerance,
                        _observationParameter.Limits.AmplitudeDipUpperTolerance));
                }

                OnMainProgressChanged(new ProgressChangedEventArgs(70, null));
                OnTaskChanged(new PropertyChangedEventArgs(Resources.EventDurationCurveDurationInterruption));
                // Runs the THD builder under the same gating. The fallback rows use the
                // interruption limits.
                if (success && selection.Thd)
                {
                    success = BuildTotalHarmonicDistortion(selection);
                }
                else
                {
                    Report.Rows.Add(CreateProfileRow("Interruption profile", null,
                        _observationParameter.Limits.InterruptionLower,
                        _observationParameter.Limits.InterruptionUpper,
                        _observationParameter.Limits.InterruptionLowerTolerance,
                        _observationParameter.Limits.InterruptionUpperTolerance));
                    Report.Rows.Add(CreateLimitRow("Interruption limit", null,
                        _observationParameter.Limits.InterruptionLower,
                        _observationParameter.Limits.InterruptionUpper,
                        _observationParameter.Limits.InterruptionLowerTolerance,
                        _observationParameter.Limits.InterruptionUpperTolerance));
                }

                OnMainProgressChanged(new ProgressChangedEventArgs(80, null));
                OnTaskChanged(new PropertyChangedEventArgs(Resources.Events));
                // success != false is the same test as success. The order of the operands does not
                // change which branch runs.
                if (selection.HarmonicVoltages && success != false) success = BuildHarmonics();
                else
                {
                    // The fallback rows use fixed bounds of 0.1 and 0.9 with zero tolerances
                    // rather than values from Limits.
                    Report.Rows.Add(CreateLimitRow("Voltage dips", null, 0.1, 0.9, 0d, 0d));
                    Report.Rows.Add(CreateLimitRow("Voltage interruptions", null, 0.1, 0.9, 0d, 0d));
                    Report.Rows.Add(CreateLimitRow("Temporary overvoltages", null, 0.1, 0.9, 0d, 0d));
                }

                OnMainProgressChanged(new ProgressChangedEventArgs(90, null));
                OnTaskChanged(new PropertyChangedEventArgs(Resources.AmplitudeTables));
                // Interharmonics follows the same rule as harmonics, falling back to three fixed
                // 0.1–0.9 limit rows.
                if (selection.InterharmonicVoltages && success != false) success = BuildInterharmonics();
                else
                {
                    Report.Rows.Add(CreateLimitRow("Amplitude records dips", null, 0.1, 0.9, 0d, 0d));
                    Report.Rows.Add(CreateLimitRow("Amplitude records interruptions", null, 0.1, 0.9, 0d, 0d));
                    Report.Rows.Add(CreateLimitRow("Amplitude records overvoltages", null, 0.1, 0.9, 0d, 0d));
                }

                OnMainProgressChanged(new ProgressChangedEventArgs(95, null));
                // Unlike the other sections, the task name is announced only when the event
                // summary actually runs.
                if (selection.EventsSummary && success != false)
                {
                    OnTaskChanged(new PropertyChangedEventArgs(Resources.DataQualityFileLog));
                    success = BuildEventSummary();
                }
                else
                {
                    // The fallback adds a header row followed by a limit row spanning 0 to 1000
                    // with zero tolerances.
                    Report.Rows.Add(CreateHeaderRow("Data quality log", null));
                    Report.Rows.Add(CreateLimitRow("Data quality log limit", null, 0d, 1000d, 0d, 0d));
                }

                OnMainProgressChanged(new ProgressChangedEventArgs(100, null));

                // The Completed task notification is wrapped between two short delays, after the
                // final 100 progress report.
                SmartApp.Delay(10);
                OnTaskChanged(new PropertyChangedEventArgs(Resources.Completed));
                SmartApp.Delay(10);

                // Compliance is checked even when a section failed. A violation raises
                // LimitViolation but does not change the returned value.
                if (!CheckComplianceExtensions.CheckCompliance(_observationParameter))
                {
                    _observationParameter.RaiseCheckComplianceEvent(En50160Status.LimitViolation);
                }

                if (_traceEnabled)
                {
                    Logger.SendFinalInformation("#Build Finished");
                }

                // The returned value is false if any section builder returned false. Rows added
                // before the failure remain in Report.
                return success;

            }
            catch (Exception ex)
            {
                if (_traceEnabled)
                {
                    Logger.SendFinalInformation("#EN50160 Build Error: " + ex);
                }

                // Errors are published through the aggregator when one exists. Otherwise the
                // exception text is accumulated in _errorBuilder, which only the out-string
                // overload reads back.
                if (eventAggregator != null)
                    eventAggregator.PublicError(AppNames.CommonEn50160Builder, ex);
                else
                    _errorBuilder.Append(AppNames.CommonEn50160Builder + ": " + ex);
            }
            // Reached only after an exception was caught above.
            return false;
        }

        /// <summary>
        ///     Verilen seçim koşullarına sahip modeli hazırlar.
        /// </summary>
        /// <param name="selection">EN50160 test işleminde olması gereken seçimler.</param>
        /// <param name="errMesg"></param>
        /// <returns><c>true</c> for success; <c>false</c> otherwise.</returns>
        public bool Build(UserSelection selection, out string errMesg)
        {
            // A fresh builder per call means errMesg holds only this call's errors. When
            // eventAggregator is set, errors go there instead and errMesg stays empty even on
            // failure.
            _errorBuilder = new StringBuilder();
            var success = Build(selection);
            // On success errMesg is the empty string rather than null.
            errMesg = success == false ? _errorBuilder.ToString() : "";
            return success;
        }
        #endregion

        #region Events
        /// <summary>
        /// Explicit accessors store subscribers in the propertyChangedHandler field, which
        /// OnTaskChanged invokes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged
        {
            add { propertyChangedHandler += value; }
            remove { propertyChangedHandler -= value; }
        }

        protected void OnTaskChanged(PropertyChangedEventArgs e)
        {
            // The delegate is copied to a local, so an unsubscribe between the null check and the
            // call cannot leave a null handler being invoked.
            var handler = propertyChangedHandler;
            if (handler != null) handler(this, e);
        }

        /// <summary>
        /// Carries the overall build percentages raised by OnMainProgressChanged.
        /// </summary>
        public event ProgressChangedEventHandler ReportProgressChanged
        {
            add { mainProgressChangedHandlers += value; }
            remove { mainProgressChangedHandlers -= value; }
        }

        protected void OnMainProgressChanged(ProgressChangedEventArgs e)
        {
            var handler = mainProgressChangedHandlers;
            if (handler != null) handler(this, e);
        }

        /// <summary>
        /// Carries per-section progress (0, 50, 100) raised by the section builders through
        /// OnTaskProgressChanged.
        /// </summary>
        public event ProgressChangedEventHandler EComplianceProgressChanged
        {
            add { secondaryProgressHandler += value; }
            remove { secondaryProgressHandler -= value; }
        }

        protected void OnTaskProgressChanged(ProgressChangedEventArgs e)
        {
            // Same local-copy pattern as the other raisers, applied to the secondary progress
            // handler.
            var handler = secondaryProgressHandler;
            if (handler != null) handler(this, e);
        }
        #endregion

        #region EN50160 Temel Hesaplamalar
        private void CheckSelection()
        {
            // Adding one millisecond makes the end time inclusive. For example, start 00:00:00.000
            // on day 1 and end 23:59:59.999 on day 7 give exactly 7.0 days and pass. Without it,
            // the span would be just under 7 days and Not7Days would be raised.
            var diff = _endDate.AddMilliseconds(1) - _startDate;
            if (diff.TotalDays < 7)
                _observationParameter.RaiseCheckComplianceEvent(En50160Status.Not7Days);
        }

        private void CalculateExpectedNumberOfRecords()
        {
            var diff = _endDate.AddMilliseconds(1) - _startDate;
            // diff.Days truncates to whole days, so 7 days and 23 hours counts as 7.
            _numberOfDays = diff.Days;
            // For a 7-day window: 10080 minutes / 10 = 1008 records per 10 minutes, 604800 seconds
            // / 10 = 60480 records per 10 seconds, and 168 hours / 2 = 84 records per 2 hours.
            // Math.Round rounds midpoints to even by default.
            _expectedNumberOfRecordsPer10Minutes = (int)Math.Round(diff.TotalMinutes / 10);
            _expectedNumberOfRecordsPer10Seconds = (int)Math.Round(diff.TotalSeconds / 10);
            _expectedNumberOfRecordsPer2Hours = (int)Math.Round(diff.TotalHours / 2);
        }
        #region Build Device Information
        /// <summary>
        ///     Device Information olarak anılan cihaz bilgilerinin hesaplarını yapar.
        /// </summary>
        private bool BuildDeviceInformation()
        {
            // Every value is read from the first observation. An empty _observations collection
            // throws inside this try, and the method returns false.
            try
            {
                OnTaskProgressChanged(new ProgressChangedEventArgs(0, null));
                // The equipment value is stored by its ToString text.
                _observationParameter.DeviceInformation.DeviceType = _observations[0].DataSource.Equipment.ToString();
                _observationParameter.DeviceInformation.Responsible = _observations[0].DataSource.Owner;
                // The grid operator comes from the source description, not from the observation's
                // data source.
                _observationParameter.DeviceInformation.GridOperator = _source.Description;
                _observationParameter.DeviceInformation.Location = _observations[0].DataSource.Location;
                OnTaskProgressChanged(new ProgressChangedEventArgs(50, null));
                // The MacId field is filled from the data source's serial number.
                _observationParameter.DeviceInformation.MacId = _observations[0].DataSource.SerialNumber;
                OnTaskProgressChanged(new ProgressChangedEventArgs(100, null));
                return true;
            }
            catch (Exception ex)
            {
                // Errors use the same routing as Build, tagged with this section's application
                // name.
                if (eventAggregator != null)
                    eventAggregator.PublicError(AppNames.BuildDeviceInformation, ex);
                else
                    _errorBuilder.Append(AppNames.BuildDeviceInformation + ": " + ex);
            }
            return false;
        }
        #endregion

        #region Build MeasurementSystem
        /// <summary>
        ///     MeasurementSystem olarak anılan ölçüm sisteminin bilgilerini hazırlar.
        /// </summary>
        private bool BuildMeasurementSystem()
        {
            try
            {
                OnTaskProgressChanged(new ProgressChangedEventArgs(0, null));
                // The type is stored as the connection enum's name.
                _observationParameter.MeasurementSystem.Type = _physicalConnection.ToString();
                // Each listed connection sets Analyse to RMS, except None, which sets "3s". Most
                // connections measure in "%", while TwoElementDelta and
                // WyeTwoVoltagesThreeCurrents use "A". A value not listed here leaves these three
                // fields unchanged.
                switch (_physicalConnection)
                {
                    case SettingPhysicalConnection.SinglePhase:
                        _observationParameter.MeasurementSystem.Analyse = "RMS";
                        _observationParameter.MeasurementSystem.MeasurementMethod = "%";
                        _observationParameter.MeasurementSystem.EvaluationMethod = "3s";
                        break;
                    case SettingPhysicalConnection.SplitSinglePhase:
                        _observationParameter.MeasurementSystem.Analyse = "RMS";
                        _observationParameter.MeasurementSystem.MeasurementMethod = "%";
                        _observationParameter.MeasurementSystem.EvaluationMethod = "3s";
                        break;
                    case SettingPhysicalConnection.TwoPhase:
                        _observationParameter.MeasurementSystem.Analyse = "RMS";
                        _observationParameter.MeasurementSystem.MeasurementMethod = "%";
                        _observationParameter.MeasurementSystem.EvaluationMethod = "3s";
                        break;
                    case SettingPhysicalConnection.DeltaThreeVoltagesThreeCurrents:
                        _observationParameter.MeasurementSystem.Analyse = "RMS";
                        _observationParameter.MeasurementSystem.MeasurementMethod = "%";
                        _observationParameter.MeasurementSystem.EvaluationMethod = "3s";
                        break;
                    case SettingPhysicalConnection.WyeThreeVoltagesThreeCurrents:
                        _observationParameter.MeasurementSystem.Analyse = "RMS";
                        _observationParameter.MeasurementSystem.MeasurementMethod = "%";
                        _observationParameter.MeasurementSystem.EvaluationMethod = "3s";
                        break;
                    case SettingPhysicalConnection.TwoElementDelta:
                        _observationParameter.MeasurementSystem.Analyse = "RMS";
                        _observationParameter.MeasurementSystem.MeasurementMethod = "A";
                        _observationParameter.MeasurementSystem.EvaluationMethod = "3s";
                        break;
                    case SettingPhysicalConnection.WyeTwoVoltagesThreeCurrents:
                        _observationParameter.MeasurementSystem.Analyse = "RMS";
                        _observationParameter.MeasurementSystem.MeasurementMethod = "A";
                        _observationParameter.MeasurementSystem.EvaluationMethod = "3s";
                        break;
                    // With no physical connection, all three method fields are set to "3s".
                    case SettingPhysicalConnection.None:
                        _observationParameter.MeasurementSystem.Analyse = "3s";
                        _observationParameter.MeasurementSystem.MeasurementMethod = "3s";
                        _observationParameter.MeasurementSystem.EvaluationMethod = "3s";
                        break;
                }

                OnTaskProgressChanged(new ProgressChangedEventArgs(50, null));
                // These text fields are set to "3s" whatever the connection type.
                _observationParameter.MeasurementSystem.Supply = "3s";
                _observationParameter.MeasurementSystem.AggregatedValues = "3s";
                // The nominal voltage, current and frequency are copied directly from the
                // builder's fields.
                _observationParameter.MeasurementSystem.NominalVoltage = _nominalVoltage;
                _observationParameter.MeasurementSystem.NominalCurrent = _nominalCurrent;
                _observationParameter.MeasurementSystem.NominalFrequency = _nominalFrequency;
                _observationParameter.MeasurementSystem.Time = "3s";
                OnTaskProgressChanged(new ProgressChangedEventArgs(100, null));
                return true;
            }
            catch (Exception ex)
            {
                // A failure here is reported under the measurement-system name and makes Build
                // skip every later gated section.
                if (eventAggregator != null)
                    eventAggregator.PublicError(AppNames.BuildMeasurementSystem, ex);
                else
                    _errorBuilder.Append(AppNames.BuildMeasurementSystem + ": " + ex);
            }
            return false;
        }
        #endregion

        #endregion
    }
}
