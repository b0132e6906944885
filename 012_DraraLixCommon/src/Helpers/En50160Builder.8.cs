using System;
using System.ComponentModel;
using System.Linq;
using App.Markers;
using DraraLix.Common.Classes;

namespace DraraLix.Common.Helpers
{
    public partial class En50160Builder
    {
        private bool BuildVoltageVariations()
        {
            try
            {

                OnTaskProgressChanged(new ProgressChangedEventArgs(0, null));

                // Each statistic is set to 0 when its sequence is empty, because Min, Max
                // and Average throw on an empty sequence. A 0 in the result therefore
                // means either no data or a real zero reading.
                En50160Data.VoltageVariations.U1MeasuredMin1 =
                    _voltageVariationsU1.Count > 0 ? _voltageVariationsU1.Min(v => (double)v.Value) : 0;
                En50160Data.VoltageVariations.U1MeasuredMean1 =
                    _voltageVariationsU1.Count > 0 ? _voltageVariationsU1.Average(v => (double)v.Value) : 0;
                En50160Data.VoltageVariations.U1MeasuredMax1 =
                    _voltageVariationsU1.Count > 0 ? _voltageVariationsU1.Max(v => (double)v.Value) : 0;

                En50160Data.VoltageVariations.U2MeasuredMin1 =
                    _voltageVariationsU2.Count > 0 ? _voltageVariationsU2.Min(v => (double)v.Value) : 0;
                En50160Data.VoltageVariations.U2MeasuredMean1 =
                    _voltageVariationsU2.Count > 0 ? _voltageVariationsU2.Average(v => (double)v.Value) : 0;
                En50160Data.VoltageVariations.U2MeasuredMax1 =
                    _voltageVariationsU2.Count > 0 ? _voltageVariationsU2.Max(v => (double)v.Value) : 0;

                En50160Data.VoltageVariations.U3MeasuredMin1 =
                    _voltageVariationsU3.Count > 0 ? _voltageVariationsU3.Min(v => (double)v.Value) : 0;
                En50160Data.VoltageVariations.U3MeasuredMean1 =
                    _voltageVariationsU3.Count > 0 ? _voltageVariationsU3.Average(v => (double)v.Value) : 0;
                En50160Data.VoltageVariations.U3MeasuredMax1 =
                    _voltageVariationsU3.Count > 0 ? _voltageVariationsU3.Max(v => (double)v.Value) : 0;

                OnTaskProgressChanged(new ProgressChangedEventArgs(20, null));

                // The band is 10 % of _nominalVoltage above and below it (23 V at 230 V). The
                // comparisons are strict, so a value exactly on the limit counts as inside the
                // band.
                var U1Under = 
                    _voltageVariationsU1.Count(v=> (double)v.Value < _nominalVoltage - _nominalVoltage * 0.10);
                var U1Over = 
                    _voltageVariationsU1.Count(v => (double)v.Value > _nominalVoltage + _nominalVoltage * 0.10);
                // Dividing by (expected / 100) and then by 100 is the same as count /
                // expected, so the result is a fraction, not a percent. For example, 30 values
                // under the band with 1008 expected gives 30 / 10.08 / 100 = 0.0298. The
                // denominator is the expected record count, not the loaded count, so missing
                // records lower this share rather than raising it.
                En50160Data.VoltageVariations.U1ViolationsLow1 = U1Under / ((double)_expectedNumberOfRecordsPer10Minutes / 100.0) / 100.0;
                En50160Data.VoltageVariations.U1ViolationsHigh1 = U1Over / ((double)_expectedNumberOfRecordsPer10Minutes / 100.0) / 100.0;

                var U2Under =
                    _voltageVariationsU2.Count(v => (double)v.Value < _nominalVoltage - _nominalVoltage * 0.10);
                var U2Over =
                    _voltageVariationsU2.Count(v => (double)v.Value > _nominalVoltage + _nominalVoltage * 0.10);

                
                En50160Data.VoltageVariations.U2ViolationsLow1 = U2Under / ((double)_expectedNumberOfRecordsPer10Minutes / 100.0) / 100.0;
                En50160Data.VoltageVariations.U2ViolationsHigh1 = U2Over / ((double)_expectedNumberOfRecordsPer10Minutes / 100.0) / 100.0;

                var U3Under =
                    _voltageVariationsU3.Count(v => (double)v.Value < _nominalVoltage - _nominalVoltage * 0.10);
                var U3Over =
                    _voltageVariationsU3.Count(v => (double)v.Value > _nominalVoltage + _nominalVoltage * 0.10);
                En50160Data.VoltageVariations.U3ViolationsLow1 = U3Under / ((double)_expectedNumberOfRecordsPer10Minutes / 100.0) / 100.0;
                En50160Data.VoltageVariations.U3ViolationsHigh1 = U3Over / ((double)_expectedNumberOfRecordsPer10Minutes / 100.0) / 100.0;

                
                // Availability is capped at 1.0 only when the loaded count exceeds the
                // expected count. Otherwise it is count / expected; for example, 958 of 1008
                // gives 0.950. The conformity checks below add (1 − availability) to each
                // out-of-band share, so missing data counts against the device just like
                // out-of-band values.
                En50160Data.VoltageVariations.U1DataQuality1 = _voltageVariationsU1.Count > _expectedNumberOfRecordsPer10Minutes ? 1.0 : _voltageVariationsU1.Count / ((double)_expectedNumberOfRecordsPer10Minutes / 100.0) / 100.0;
                En50160Data.VoltageVariations.U2DataQuality1 = _voltageVariationsU2.Count > _expectedNumberOfRecordsPer10Minutes ? 1.0 : _voltageVariationsU2.Count / ((double)_expectedNumberOfRecordsPer10Minutes / 100.0) / 100.0;
                En50160Data.VoltageVariations.U3DataQuality1 = _voltageVariationsU3.Count > _expectedNumberOfRecordsPer10Minutes ? 1.0 : _voltageVariationsU3.Count / ((double)_expectedNumberOfRecordsPer10Minutes / 100.0) / 100.0;

                // U1
                if (En50160Data.VoltageVariations.U1ViolationsLow1 + (1.0 - En50160Data.VoltageVariations.U1DataQuality1) > 0.05 || En50160Data.VoltageVariations.U1ViolationsHigh1 + (1.0 - En50160Data.VoltageVariations.U1DataQuality1) > 0.05)
                {
                    En50160Data.VoltageVariations.U1Result1 = Verdict.NotSatisfied.ToString();
                    // Passed is only ever set to false in this method, never back to
                    // true. Its starting value and any earlier failures from other checks are
                    // therefore kept.
                    En50160Data.Passed = false;
                }
                else
                {
                    En50160Data.VoltageVariations.U1Result1 = Verdict.Satisfied.ToString();
                }


                // U2
                if (En50160Data.VoltageVariations.U2ViolationsLow1 + (1.0 - En50160Data.VoltageVariations.U2DataQuality1) > 0.05 || En50160Data.VoltageVariations.U2ViolationsHigh1 + (1.0 - En50160Data.VoltageVariations.U2DataQuality1) > 0.05)
                {
                    En50160Data.VoltageVariations.U2Result1 = Verdict.NotSatisfied.ToString();
                    En50160Data.Passed = false;
                }
                else
                {
                    En50160Data.VoltageVariations.U2Result1 = Verdict.Satisfied.ToString();
                }

                // U3
                if (En50160Data.VoltageVariations.U3ViolationsLow1 + (1.0 - En50160Data.VoltageVariations.U3DataQuality1) > 0.05 || En50160Data.VoltageVariations.U3ViolationsHigh1 + (1.0 - En50160Data.VoltageVariations.U3DataQuality1) > 0.05)
                {
                    En50160Data.VoltageVariations.U3Result1 = Verdict.NotSatisfied.ToString();
                    En50160Data.Passed = false;
                }
                else
                {
                    En50160Data.VoltageVariations.U3Result1 = Verdict.Satisfied.ToString();
                }





                OnTaskProgressChanged(new ProgressChangedEventArgs(40, null));

                // The second set takes copies of the statistics and availability already
                // computed. The copies must come after those calculations; the availability
                // copies are read by the stricter tests below.
                En50160Data.VoltageVariations.U1MeasuredMin2 = En50160Data.VoltageVariations.U1MeasuredMin1;
                En50160Data.VoltageVariations.U1MeasuredMean2 = En50160Data.VoltageVariations.U1MeasuredMean1;
                En50160Data.VoltageVariations.U1MeasuredMax2 = En50160Data.VoltageVariations.U1MeasuredMax1;
                En50160Data.VoltageVariations.U2MeasuredMin2 = En50160Data.VoltageVariations.U2MeasuredMin1;
                En50160Data.VoltageVariations.U2MeasuredMean2 = En50160Data.VoltageVariations.U2MeasuredMean1;
                En50160Data.VoltageVariations.U2MeasuredMax2 = En50160Data.VoltageVariations.U2MeasuredMax1;
                En50160Data.VoltageVariations.U3MeasuredMin2 = En50160Data.VoltageVariations.U3MeasuredMin1;
                En50160Data.VoltageVariations.U3MeasuredMean2 = En50160Data.VoltageVariations.U3MeasuredMean1;
                En50160Data.VoltageVariations.U3MeasuredMax2 = En50160Data.VoltageVariations.U3MeasuredMax1;

                // The lower limit here is 15 % below nominal. The upper limit stays at 10 %, so
                // the over-band counts match the ones computed above.
                var U1Under15 =
                    _voltageVariationsU1.Count(v => (double)v.Value < _nominalVoltage - _nominalVoltage * 0.15);
                var U1Over10 =
                    _voltageVariationsU1.Count(v => (double)v.Value > _nominalVoltage + _nominalVoltage * 0.10);
                En50160Data.VoltageVariations.U1ViolationsLow2 = U1Under15 / ((double)_expectedNumberOfRecordsPer10Minutes / 100.0) / 100.0;
                En50160Data.VoltageVariations.U1ViolationsHigh2 = U1Over10 / ((double)_expectedNumberOfRecordsPer10Minutes / 100.0) / 100.0;

                var U2Under15 =
                    _voltageVariationsU2.Count(v => (double)v.Value < _nominalVoltage - _nominalVoltage * 0.15);
                var U2Over10 =
                    _voltageVariationsU2.Count(v => (double)v.Value > _nominalVoltage + _nominalVoltage * 0.10);
                En50160Data.VoltageVariations.U2ViolationsLow2 = U2Under15 / ((double)_expectedNumberOfRecordsPer10Minutes / 100.0) / 100.0;
                En50160Data.VoltageVariations.U2ViolationsHigh2 = U2Over10 / ((double)_expectedNumberOfRecordsPer10Minutes / 100.0) / 100.0;

                var U3Under15 =
                    _voltageVariationsU3.Count(v => (double)v.Value < _nominalVoltage - _nominalVoltage * 0.15);
                var U3Over10 =
                    _voltageVariationsU3.Count(v => (double)v.Value > _nominalVoltage + _nominalVoltage * 0.10);
                En50160Data.VoltageVariations.U3ViolationsLow2 = U3Under15 / ((double)_expectedNumberOfRecordsPer10Minutes / 100.0) / 100.0;
                En50160Data.VoltageVariations.U3ViolationsHigh2 = U3Over10 / ((double)_expectedNumberOfRecordsPer10Minutes / 100.0) / 100.0;

                En50160Data.VoltageVariations.U1DataQuality2 = En50160Data.VoltageVariations.U1DataQuality1;
                En50160Data.VoltageVariations.U2DataQuality2 = En50160Data.VoltageVariations.U2DataQuality1;
                En50160Data.VoltageVariations.U3DataQuality2 = En50160Data.VoltageVariations.U3DataQuality1;

                // U1
                if (En50160Data.VoltageVariations.U1ViolationsLow2 + (1.0 - En50160Data.VoltageVariations.U1DataQuality2) > 0 || En50160Data.VoltageVariations.U1ViolationsHigh2 + (1.0 - En50160Data.VoltageVariations.U1DataQuality2) > 0)
                {
                    En50160Data.VoltageVariations.U1Result2 = Verdict.NotSatisfied.ToString();
                    En50160Data.Passed = false;
                }
                else
                {
                    En50160Data.VoltageVariations.U1Result2 = Verdict.Satisfied.ToString();
                }

                // U2
                if (En50160Data.VoltageVariations.U2ViolationsLow2 + (1.0 - En50160Data.VoltageVariations.U2DataQuality2) > 0 || En50160Data.VoltageVariations.U2ViolationsHigh2 + (1.0 - En50160Data.VoltageVariations.U2DataQuality2) > 0)
                {
                    En50160Data.VoltageVariations.U2Result2 = Verdict.NotSatisfied.ToString();
                    En50160Data.Passed = false;
                }
                else
                {
                    En50160Data.VoltageVariations.U2Result2 = Verdict.Satisfied.ToString();
                }

                // U3
                if (En50160Data.VoltageVariations.U3ViolationsLow2 + (1.0 - En50160Data.VoltageVariations.U3DataQuality2) > 0 || En50160Data.VoltageVariations.U3ViolationsHigh2 + (1.0 - En50160Data.VoltageVariations.U3DataQuality2) > 0)
                {
                    En50160Data.VoltageVariations.U3Result2 = Verdict.NotSatisfied.ToString();
                    En50160Data.Passed = false;
                }
                else
                {
                    En50160Data.VoltageVariations.U3Result2 = Verdict.Satisfied.ToString();
                }

                OnTaskProgressChanged(new ProgressChangedEventArgs(100, null));
                return true;
            }
            catch (Exception exc)
            {
                // When no event aggregator is available, the error is added to _errorBuilder as
                // text instead of being published.
                if (eventAggregator != null)
                {
                    eventAggregator.PublicError(PowerQualityResources.PowerQualityResources.screenReportViewBuildVoltageVariationsError, exc);
                }
                else
                {
                    this._errorBuilder.AppendLine(string.Concat(PowerQualityResources.PowerQualityResources.screenReportViewBuildVoltageVariationsError, MessageCatalog.GetMessage(2065), exc.Message));
                }
            }
            return false;
        }
    }
}
