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
            try
            {
                if (_traceEnabled)
                {
                    SimpleLogHelper.Trace("#Build Started");
                }

                En50160Data.UserSelection = selection;

                // The main progress values are fixed milestones from 0 to 100. They rise
                // monotonically whether or not a section is selected.
                OnMainProgressChanged(new ProgressChangedEventArgs(0, null));
                OnTaskChanged(new PropertyChangedEventArgs(nameof(CheckSelection)));
                // CheckSelection only sets the Not7Days status. It never stops the build.
                CheckSelection();
                // This must run before the section builders, which depend on the expected
                // record counts, _numberOfDays and the measured series.
                CalculateExpectedNumberOfRecords();
                LoadMeasuredSeries();

                // success starts true, so an unselected section does not block the later
                // sections. Each later selected section runs only while success is still true.
                var success = true;
                success = BuildSection(selection.DeviceInformation, success, 3, nameof(selection.DeviceInformation), BuildDeviceInformation);
                success = BuildSection(selection.MeasurementSystem, success, 6, nameof(selection.MeasurementSystem), BuildMeasurementSystem);
                success = BuildSection(selection.VoltageVariations, success, 50, nameof(selection.VoltageVariations), BuildVoltageVariations);
                success = BuildSection(selection.Flicker, success, 60, nameof(selection.Flicker), BuildLongTermFlicker);
                success = BuildSection(selection.VoltageImbalance, success, 68, nameof(selection.VoltageImbalance), BuildVoltageImbalance);
                success = BuildSection(selection.Thd, success, 76, nameof(selection.Thd), BuildTotalHarmonicDistortion);

                OnMainProgressChanged(new ProgressChangedEventArgs(100, null));

                // The short delays around the final task notification give progress listeners a
                // moment to handle the 100% and Completed updates before the compliance check
                // runs.
                System.Threading.Thread.Sleep(10);
                OnTaskChanged(new PropertyChangedEventArgs("Completed"));
                System.Threading.Thread.Sleep(10);

                // The compliance check runs even when success is false, so a LimitViolation is
                // set for a partly built report.
                if (!En50160Data.Passed && En50160Data.Status == En50160Status.OK)
                {
                    En50160Data.Status = En50160Status.LimitViolation;
                }

                if (_traceEnabled)
                {
                    SimpleLogHelper.Trace("#Build Finished");
                }

                return success;

            }
            catch (Exception ex)
            {
                if (_traceEnabled)
                {
                    SimpleLogHelper.Trace("#EN50160 Build Error: " + ex);
                }

                if (eventAggregator != null)
                    eventAggregator.PublicError(PowerQualityResources.PowerQualityResources.screenReportViewBuildError, ex);
                else
                    _errorBuilder.Append(PowerQualityResources.PowerQualityResources.screenReportViewBuildError + ": " + ex);
            }
            return false;
        }

        /// <summary>
        /// One section of the report: announces it, builds it when it is selected and the
        /// sections before it succeeded, and moves the main progress to its milestone.
        /// </summary>
        private bool BuildSection(bool selected, bool success, int progress, string task, Func<bool> build)
        {
            OnTaskChanged(new PropertyChangedEventArgs(task));
            if (selected && success) success = build();
            OnMainProgressChanged(new ProgressChangedEventArgs(progress, null));
            return success;
        }

        /// <summary>
        ///     Verilen seçim koşullarına sahip modeli hazırlar.
        /// </summary>
        /// <param name="selection">EN50160 test işleminde olması gereken seçimler.</param>
        /// <param name="errMesg"></param>
        /// <returns><c>true</c> for success; <c>false</c> otherwise.</returns>
        public bool Build(UserSelection selection, out string errMesg)
        {
            // A fresh builder for each call means errMesg holds only the errors from this run.
            _errorBuilder = new StringBuilder();
            var success = Build(selection);
            // On success errMesg is always an empty string. It is never null.
            errMesg = success == false ? _errorBuilder.ToString() : "";
            return success;
        }
        #endregion

        #region Events
        /// <summary>
        /// These are custom event accessors over private delegate fields. Subscribers are invoked
        /// through a local copy, so an unsubscribe during the raise does not cause a null call.
        /// </summary>
        public event PropertyChangedEventHandler TaskChanged
        {
            add { propertyChangedHandler += value; }
            remove { propertyChangedHandler -= value; }
        }

        protected void OnTaskChanged(PropertyChangedEventArgs e)
        {
            var handler = propertyChangedHandler;
            if (handler != null) handler(this, e);
        }

        public event ProgressChangedEventHandler MainProgressChanged
        {
            add { mainProgressChangedHandlers += value; }
            remove { mainProgressChangedHandlers -= value; }
        }

        protected void OnMainProgressChanged(ProgressChangedEventArgs e)
        {
            var handler = mainProgressChangedHandlers;
            if (handler != null) handler(this, e);
        }

        public event ProgressChangedEventHandler TaskProgressChanged
        {
            add { secondaryProgressHandler += value; }
            remove { secondaryProgressHandler -= value; }
        }

        protected void OnTaskProgressChanged(ProgressChangedEventArgs e)
        {
            var handler = secondaryProgressHandler;
            if (handler != null) handler(this, e);
        }
        #endregion

        #region EN50160 Temel Hesaplamalar
        private void CheckSelection()
        {
            // Adding 1 ms treats _endDate as an inclusive last instant (for example 23:59:59.999),
            // so the span counts whole days. From Monday 00:00 to Sunday 23:59:59.999 it gives
            // exactly 7.0 days rather than 6.99999.
            var diff = _endDate.AddMilliseconds(1) - _startDate;
            // A period shorter than 7 days only sets the Not7Days status.
            // Build still goes on and produces the rest of the report.
            if (diff.TotalDays < 7)
                En50160Data.Status = En50160Status.Not7Days;
        }

        private void CalculateExpectedNumberOfRecords()
        {
            // This uses the same inclusive end adjustment as CheckSelection, so both methods see
            // the same span and the counts stay aligned with the 7-day check.
            var diff = _endDate.AddMilliseconds(1) - _startDate;
            // Days is the whole-day part of the span and drops any remainder. A span of 7 days 23
            // hours gives 7.
            _numberOfDays = diff.Days;
            // Math.Round uses banker's rounding by default, so a half-interval rounds to the even
            // count. A 7-day span gives 10080 minutes / 10 = 1008 expected 10-minute records.
            _expectedNumberOfRecordsPer10Minutes = (int)Math.Round(diff.TotalMinutes / 10);
            // For 7 days this is 604800 s / 10 = 60480 expected 10-second records. That is still
            // well within int range, even for spans of several years.
            _expectedNumberOfRecordsPer10Seconds = (int)Math.Round(diff.TotalSeconds / 10);
            // For 7 days this is 168 h / 2 = 84 expected 2-hour records.
            _expectedNumberOfRecordsPer2Hours = (int)Math.Round(diff.TotalHours / 2);
        }
        #region Build Device Information
        /// <summary>
        ///     Device Information olarak anılan cihaz bilgilerinin hesaplarını yapar.
        /// </summary>
        private bool BuildDeviceInformation()
        {
            try
            {
                OnTaskProgressChanged(new ProgressChangedEventArgs(0, null));
                // Device details are always read from the data source of the first observation's
                // monitor setting. An empty _observations list throws here, which is caught, and the method returns false.
                var dataSource = _observations[0].MonitorSetting.DataSource;
                En50160Data.DeviceInformation.Type = dataSource.Name;
                En50160Data.DeviceInformation.Equipment = dataSource.Equipment.ToString();
                En50160Data.DeviceInformation.Vendor = dataSource.Vendor.ToString();
                OnTaskProgressChanged(new ProgressChangedEventArgs(50, null));
                En50160Data.DeviceInformation.SerialNumber = dataSource.SerialNumber;
                En50160Data.DeviceInformation.Firmware = dataSource.Version;
                OnTaskProgressChanged(new ProgressChangedEventArgs(100, null));
                return true;
            }
            catch (Exception ex)
            {
                if (eventAggregator != null)
                    eventAggregator.PublicError(PowerQualityResources.PowerQualityResources.screenReportViewBuildDeviceInfoError, ex);
                else
                    _errorBuilder.Append(PowerQualityResources.PowerQualityResources.screenReportViewBuildDeviceInfoError + ": " + ex);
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
                // System records the raw enum name of the physical connection.
                En50160Data.MeasurementSystem.System = _physicalConnection.ToString();
                OnTaskProgressChanged(new ProgressChangedEventArgs(50, null));
                En50160Data.MeasurementSystem.NominalVoltage = _nominalVoltage;
                En50160Data.MeasurementSystem.NominalCurrent = _nominalCurrent;
                En50160Data.MeasurementSystem.NominalFrequency = _nominalFrequency;
                OnTaskProgressChanged(new ProgressChangedEventArgs(100, null));
                return true;
            }
            catch (Exception ex)
            {
                if (eventAggregator != null)
                    eventAggregator.PublicError(PowerQualityResources.PowerQualityResources.screenReportViewBuildMeasurementSystemError, ex);
                else
                    _errorBuilder.Append(PowerQualityResources.PowerQualityResources.screenReportViewBuildMeasurementSystemError + ": " + ex);
            }
            return false;
        }
        #endregion

        #endregion
    }
}
