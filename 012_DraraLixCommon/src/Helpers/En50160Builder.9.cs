using System;
using System.ComponentModel;
using System.Linq;
using DraraLix.Common.Classes;

namespace DraraLix.Common.Helpers
{
    public partial class En50160Builder
    {
        private bool BuildLongTermFlicker()
        {
            try
            {
                // Progress is reported at 0, 50 and 100.
                OnTaskProgressChanged(new ProgressChangedEventArgs(0, null));

                // Minimum, average and maximum of the measured Plt values. Each figure falls back
                // to 0 when its series is empty, so a missing series shows as 0 rather than
                // throwing.
                En50160Data.LongTermFlicker.MinU1 = _flickerU1.Count > 0 ? _flickerU1.Min(v => v.Value) : 0d;
                En50160Data.LongTermFlicker.AvgU1 = _flickerU1.Count > 0 ? _flickerU1.Average(v => v.Value) : 0d;
                En50160Data.LongTermFlicker.MaxU1 = _flickerU1.Count > 0 ? _flickerU1.Max(v => v.Value) : 0d;

                En50160Data.LongTermFlicker.MinU2 = _flickerU2.Count > 0 ? _flickerU2.Min(v => v.Value) : 0d;
                En50160Data.LongTermFlicker.AvgU2 = _flickerU2.Count > 0 ? _flickerU2.Average(v => v.Value) : 0d;
                En50160Data.LongTermFlicker.MaxU2 = _flickerU2.Count > 0 ? _flickerU2.Max(v => v.Value) : 0d;

                En50160Data.LongTermFlicker.MinU3 = _flickerU3.Count > 0 ? _flickerU3.Min(v => v.Value) : 0d;
                En50160Data.LongTermFlicker.AvgU3 = _flickerU3.Count > 0 ? _flickerU3.Average(v => v.Value) : 0d;
                En50160Data.LongTermFlicker.MaxU3 = _flickerU3.Count > 0 ? _flickerU3.Max(v => v.Value) : 0d;
                OnTaskProgressChanged(new ProgressChangedEventArgs(50, null));

                //Channel-In-Spec:
                var limit = _flickerU1.Count(v => v.Value > 1d);
                // Share of 2-hour records whose value exceeds 1.0, measured against the
                // expected record count. For example, 6 readings over 1.0 out of 84 expected
                // gives (6 / 0.84) / 100 = 0.0714, so the result is a fraction, not a
                // percentage. If _expectedNumberOfRecordsPer2Hours is zero, the double
                // division yields infinity or NaN instead of throwing.
                En50160Data.LongTermFlicker.NotSatisfiedU1 =
                    (limit / (_expectedNumberOfRecordsPer2Hours / 100d)) / 100d;

                limit = _flickerU2.Count(v => v.Value > 1d);
                En50160Data.LongTermFlicker.NotSatisfiedU2 =
                    (limit / (_expectedNumberOfRecordsPer2Hours / 100d)) / 100d;

                limit = _flickerU3.Count(v => v.Value > 1d);
                En50160Data.LongTermFlicker.NotSatisfiedU3 =
                    (limit / (_expectedNumberOfRecordsPer2Hours / 100d)) / 100d;

                // Availability is the actual record count over the expected count, as a
                // fraction. With 80 of 84 records, (80 / 0.84) / 100 = 0.952. It can exceed
                // 1.0 when more records arrive than expected.
                En50160Data.LongTermFlicker.AvailableU1 =
                    (_flickerU1.Count / (_expectedNumberOfRecordsPer2Hours / 100d)) / 100d;
                En50160Data.LongTermFlicker.AvailableU2 =
                    (_flickerU2.Count / (_expectedNumberOfRecordsPer2Hours / 100d)) / 100d;
                En50160Data.LongTermFlicker.AvailableU3 =
                    (_flickerU3.Count / (_expectedNumberOfRecordsPer2Hours / 100d)) / 100d;

                //Check the general status: the share over the limit plus the share missing may not
                //pass 5 % (95 % of the time within the limit); otherwise not satisfied
                if ((En50160Data.LongTermFlicker.NotSatisfiedU1 +
                    (1d - En50160Data.LongTermFlicker.AvailableU1) > 0.05))
                {
                    En50160Data.LongTermFlicker.AvailabilityStateU1 = Verdict.NotSatisfied;
                    En50160Data.Passed = false;
                }
                else
                    En50160Data.LongTermFlicker.AvailabilityStateU1 = Verdict.Satisfied;

                if ((En50160Data.LongTermFlicker.NotSatisfiedU2 +
                    (1d - En50160Data.LongTermFlicker.AvailableU2) > 0.05))
                {
                    En50160Data.LongTermFlicker.AvailabilityStateU2 = Verdict.NotSatisfied;
                    En50160Data.Passed = false;
                }
                else
                    En50160Data.LongTermFlicker.AvailabilityStateU2 = Verdict.Satisfied;

                if ((En50160Data.LongTermFlicker.NotSatisfiedU3 +
                    (1d - En50160Data.LongTermFlicker.AvailableU3) > 0.05))
                {
                    En50160Data.LongTermFlicker.AvailabilityStateU3 = Verdict.NotSatisfied;
                    En50160Data.Passed = false;
                }
                else
                    En50160Data.LongTermFlicker.AvailabilityStateU3 = Verdict.Satisfied;

                OnTaskProgressChanged(new ProgressChangedEventArgs(100, null));
                return true;
            }
            catch (Exception ex)
            {
                // Errors go to the event aggregator when one is present and are otherwise
                // collected as text. In both cases the method returns false instead of rethrowing.
                if (eventAggregator != null)
                    eventAggregator.PublicError(PowerQualityResources.PowerQualityResources.screenReportViewBuildLongTermFlickerError, ex);
                else
                    _errorBuilder.Append(PowerQualityResources.PowerQualityResources.screenReportViewBuildLongTermFlickerError + "  " + ex);
            }
            return false;
        }

        private bool BuildVoltageImbalance()
        {
            try
            {
                OnTaskProgressChanged(new ProgressChangedEventArgs(0, null));
                // Minimum, average and maximum of the measured unbalance; an empty series gives 0.
                En50160Data.VoltageImbalance.MinValue =
                    _voltageUnbalance.Count <= 0 ? 0d : _voltageUnbalance.Min(v => v.Value);
                En50160Data.VoltageImbalance.AvgValue =
                    _voltageUnbalance.Count > 0 ? _voltageUnbalance.Average(v => v.Value) : 0d;
                En50160Data.VoltageImbalance.MaxValue =
                    _voltageUnbalance.Count > 0 ? _voltageUnbalance.Max(v => v.Value) : 0d;
                OnTaskProgressChanged(new ProgressChangedEventArgs(50, null));

                //Channel-In-Spec:
                var limit = _voltageUnbalance.Count(v => v.Value > 2d);
                // Same fraction scheme as the flicker section, using the 10-minute expected
                // count and a 2.0 threshold. With 10 of 1008 expected records over 2.0, the
                // result is (10 / 10.08) / 100 = 0.0099.
                En50160Data.VoltageImbalance.NoOfNotSatisfied =
                    (limit / (_expectedNumberOfRecordsPer10Minutes / 100d)) / 100d;
                // Despite its name, this holds the record count over the expected count, which
                // is the data availability fraction for the unbalance series.
                En50160Data.VoltageImbalance.EstimateNotSatisfied =
                    (_voltageUnbalance.Count / (_expectedNumberOfRecordsPer10Minutes / 100d)) / 100d;

                // The share over the limit plus the share missing may not pass 5 %. A failure here
                // clears the overall Passed, and a pass leaves it as it was.
                if ((En50160Data.VoltageImbalance.NoOfNotSatisfied +
                    (1d - En50160Data.VoltageImbalance.EstimateNotSatisfied) > 0.05))
                {
                    En50160Data.VoltageImbalance.DataAvailabilityState = Verdict.NotSatisfied;
                    En50160Data.Passed = false;
                }
                else
                    En50160Data.VoltageImbalance.DataAvailabilityState = Verdict.Satisfied;

                OnTaskProgressChanged(new ProgressChangedEventArgs(100, null));
                return true;
            }
            catch (Exception ex)
            {
                if (eventAggregator != null)
                    eventAggregator.PublicError(PowerQualityResources.PowerQualityResources.screenReportViewBuildVoltageImbalanceError, ex);
                else
                    _errorBuilder.Append(PowerQualityResources.PowerQualityResources.screenReportViewBuildVoltageImbalanceError + "  " + ex);
            }
            return false;
        }
    }
}
