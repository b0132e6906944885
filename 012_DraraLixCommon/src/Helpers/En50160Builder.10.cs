using System;
using System.ComponentModel;
using System.Linq;
using App.Markers;
using DraraLix.Common.Classes;

namespace DraraLix.Common.Helpers
{
    public partial class En50160Builder
    {
        #region Private methods

        private bool BuildTotalHarmonicDistortion()
        {
            try
            {
                // Progress is reported at 0, 50 and 100. Callers can rely on 100 only on
                // success, because the exception path returns without reporting it.
                OnTaskProgressChanged(new ProgressChangedEventArgs(0, null));

                // When a series is empty the value falls back to 0, because Min, Average
                // and Max throw on an empty sequence.
                En50160Data.Thd.ThdU1Min = (thdVoltagePhase1.Count > 0) ? thdVoltagePhase1.Min(v => v.Value) : 0;
                En50160Data.Thd.ThdU1Avg = (thdVoltagePhase1.Count > 0) ? thdVoltagePhase1.Average(v => v.Value) : 0;
                En50160Data.Thd.ThdU1Max = (thdVoltagePhase1.Count > 0) ? thdVoltagePhase1.Max(v => v.Value) : 0;

                En50160Data.Thd.ThdU2Min = (thdVoltagePhase2.Count > 0) ? thdVoltagePhase2.Min(v => v.Value) : 0;
                En50160Data.Thd.ThdU2Avg = (thdVoltagePhase2.Count > 0) ? thdVoltagePhase2.Average(v => v.Value) : 0;
                En50160Data.Thd.ThdU2Max = (thdVoltagePhase2.Count > 0) ? thdVoltagePhase2.Max(v => v.Value) : 0;

                En50160Data.Thd.ThdU3Min = (thdVoltagePhase3.Count > 0) ? thdVoltagePhase3.Min(v => v.Value) : 0;
                En50160Data.Thd.ThdU3Avg = (thdVoltagePhase3.Count > 0) ? thdVoltagePhase3.Average(v => v.Value) : 0;
                En50160Data.Thd.ThdU3Max = (thdVoltagePhase3.Count > 0) ? thdVoltagePhase3.Max(v => v.Value) : 0;

                OnTaskProgressChanged(new ProgressChangedEventArgs(50, null));


                var countOverflowThdU1 = thdVoltagePhase1.Count(v => v.Value > 8);
                // The share above the limit is count / (expected / 100) / 100, which equals
                // count / expected as a fraction. For example, with 1008 expected records and
                // 50 values above 8, it is 50 / 10.08 / 100 ≈ 0.0496. Values equal to 8 do not
                // count as exceeding.
                En50160Data.Thd.DayLimitExceedL1 = countOverflowThdU1 / (_expectedNumberOfRecordsPer10Minutes / 100.0) / 100.0;

                var countOverflowThdU2 = thdVoltagePhase2.Count(v => v.Value > 8);
                En50160Data.Thd.DayLimitExceedL2 = countOverflowThdU2 / (_expectedNumberOfRecordsPer10Minutes / 100.0) / 100.0;

                var countOverflowThdU3 = thdVoltagePhase3.Count(v => v.Value > 8);
                En50160Data.Thd.DayLimitExceedL3 = countOverflowThdU3 / (_expectedNumberOfRecordsPer10Minutes / 100.0) / 100.0;

                // The same formula applied to all records gives data coverage as a fraction of
                // the expected count. For example, 1008 of 1008 records gives 1.0.
                En50160Data.Thd.Day95PerThdU1 = thdVoltagePhase1.Count() / (_expectedNumberOfRecordsPer10Minutes/100.0)/100.0;
                En50160Data.Thd.Day95PerThdU2 = thdVoltagePhase2.Count() / (_expectedNumberOfRecordsPer10Minutes / 100.0) / 100.0;
                En50160Data.Thd.Day95PerThdU3 = thdVoltagePhase3.Count / (_expectedNumberOfRecordsPer10Minutes / 100.0) / 100.0;

                // per EN50160: the share over 8 % plus the share missing may not pass 5 %.

                if (En50160Data.Thd.DayLimitExceedL1 + (1 - En50160Data.Thd.Day95PerThdU1) > 0.05)
                {
                    // A rejection clears Passed, and nothing in this method sets it back
                    // to true. One failing phase therefore rejects the whole evaluation, and
                    // acceptance keeps whatever value was already there.
                    En50160Data.Thd.DayEvalL1 = Verdict.NotSatisfied;
                    En50160Data.Passed = false;
                }
                else
                {
                    En50160Data.Thd.DayEvalL1 = Verdict.Satisfied;
                }

                if (En50160Data.Thd.DayLimitExceedL2 + (1 - En50160Data.Thd.Day95PerThdU2) > 0.05)
                {
                    En50160Data.Thd.DayEvalL2 = Verdict.NotSatisfied;
                    En50160Data.Passed = false;
                }
                else
                {
                    En50160Data.Thd.DayEvalL2 = Verdict.Satisfied;
                }


                if (En50160Data.Thd.DayLimitExceedL3 + (1 - En50160Data.Thd.Day95PerThdU3) > 0.05)
                {
                    En50160Data.Thd.DayEvalL3 = Verdict.NotSatisfied;
                    En50160Data.Passed = false;
                }
                else
                {
                    En50160Data.Thd.DayEvalL3 = Verdict.Satisfied;
                }

                OnTaskProgressChanged(new ProgressChangedEventArgs(100, null));
                return true;
            }
            catch (Exception ex)
            {
                // Exceptions are swallowed and reported through the return value. The error goes
                // to the event aggregator when one exists, otherwise it is appended to the error
                // text.
                if (eventAggregator != null)
                {
                    eventAggregator.PublicError(PowerQualityResources.PowerQualityResources.screenReportViewBuildThdError, ex);
                }
                else
                {
                    _errorBuilder.AppendLine(string.Concat(PowerQualityResources.PowerQualityResources.screenReportViewBuildThdError, MessageCatalog.GetMessage(2065), ex.Message));
                }
            }

            return false;
        }

        #endregion
    }
}
