/*
 * Works out the summary percentages of an EN 50160 report for one source and records whether the
 * measurement passes. It runs in fixed sections: power frequency, supply voltage variations,
 * flicker, voltage unbalance, THD, harmonics and interharmonics. Every section except the harmonic
 * and interharmonic ones is skipped when onlyHarmonics is true. Each section builds a
 * MeasurementInfo query and reads a series through GetMeasurementData. It then passes that series
 * to CheckInterval and copies the three out values into the WithinLimits, MissingData and
 * OutOfLimits slots of Model.SummaryInfo. Model.Passed is only ever cleared here, never set, and
 * progress is reported at 0, 10, 20, 30, 40, 60, 80 and 100 between sections.
 */
using System;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Linq;
using Microsoft.Practices.Prism.PubSubEvents;
using DraraLix.Common.Classes;
using DraraLix.DataLayer.EfClasses;
using DraraLix.DataLayer.Helpers;

namespace DraraLix.Common.Helpers
{
    public partial class En50160Builder
    {
        /// <summary>
        /// Builds the summary values for En50160 report, which contains: power frequency, voltage dip / interruption, 
        /// 10-minute flicker severity, 10-minute voltage unbalance, 3-second total harmonic distortion, 10-minute harmonic voltage, 10-minute interharmonic voltage
        /// </summary>
        /// <param name="onlyHarmonics">True, if only harmonics and interharmonics should be measured (only needed for cbm devices)</param>
        private bool BuildSummaryValues(bool onlyHarmonics = false)
        {
            // Any exception from the queries or calculations lands in the catch below, which
            // reports it and makes the method return false instead of true; summary slots written
            // before the failure keep their values.
            try
            {
                // Progress starts at 0 even when onlyHarmonics skips the first sections, so
                // listeners still see the full 0 to 100 sequence.
                OnTaskProgressChanged(new ProgressChangedEventArgs(0, null));

                // One context serves every query in the method and is disposed when the block
                // ends, before the catch runs on failure.
                using (var dbContext = new DraraLixDbContext())
                {
                    // create reusable objects
                    MeasurementInfo measurementInfo;
                    // These three out variables are shared by every CheckInterval call and are
                    // overwritten each time, so each section must copy them into Model.SummaryInfo
                    // before the next call; the first goes to WithinLimits, the second to
                    // MissingData and the third to OutOfLimits.
                    float voltageDipProb, voltageSwellProb, voltageIntProb;

                    // The frequency query is built by GetFreqMeasurementInfo, and the sections
                    // below replace it with a fresh MeasurementInfo rather than editing it.
                    measurementInfo = GetFreqMeasurementInfo();

                    if (!onlyHarmonics)
                    {
                        #region <Power frequency> - it means an r.m.s. average of the fundamental frequency measured over 10 sec. - Cl.1 50Hz, range 99,5-100,5%
                        // For CBM PQ devices the frequency check uses the two-series overload of
                        // CheckInterval, with one series read before the value type is changed and
                        // one after.
                        if (_isCbmPqDevice)
                        {
                            // The first read uses the value type that GetFreqMeasurementInfo
                            // chose; switching ValueType to Average must come after it, or both
                            // series would hold the same data.
                            _powerFrequencyX = GetMeasurementData(dbContext, measurementInfo);
                            measurementInfo.ValueType = SeriesValueType.Average;
                            _powerFrequencyY = GetMeasurementData(dbContext, measurementInfo);
                            // The centre is the nominal frequency and the width is one hundredth
                            // of it, for example 50 and 0.5, and the band shares here are 90/10/0.
                            CheckInterval(_powerFrequencyX, _powerFrequencyY, _nominalFrequency, _nominalFrequency / 100, 90, 10, 0, out voltageIntProb, out voltageDipProb, out voltageSwellProb);
                        }
                        else
                        {
                            _powerFrequency = GetMeasurementData(dbContext, measurementInfo);

                            // An empty result for the phase set by GetFreqMeasurementInfo triggers
                            // one retry with Phase.None on the same query; if that is empty too,
                            // the empty series still goes to CheckInterval.
                            if (_powerFrequency.Count == 0)
                            {
                                // No data for phase 1, maybe only phase 4
                                measurementInfo.Phase = Phase.None;
                                _powerFrequency = GetMeasurementData(dbContext, measurementInfo);
                            }

                            // This call passes 99/1/0 as the band shares and the 10-second
                            // records as the trailing arguments.
                            CheckInterval(_powerFrequency, _nominalFrequency, _nominalFrequency / 100, 99, 1, 0, out voltageIntProb, out voltageDipProb, out voltageSwellProb, 10, "xParVoltage");
                        }

                        // Frequency results fill slot 0 of the Power arrays, whichever of the two
                        // branches above produced them.
                        Model.SummaryInfo.PowerWithinLimits[0] = voltageIntProb;
                        Model.SummaryInfo.PowerMissingData[0] = voltageDipProb;
                        Model.SummaryInfo.PowerOutOfLimits[0] = voltageSwellProb;

                        // Frequency fails on a much smaller margin than the other sections: for
                        // example MissingData 0.3 plus OutOfLimits 0.3 gives 0.6, which is above
                        // 0.5 and clears Passed, while the other sections allow up to 5.
                        if (voltageDipProb + voltageSwellProb > 0.5)
                        {
                            Model.Passed = false;
                        }
                        #endregion
                    }

                    OnTaskProgressChanged(new ProgressChangedEventArgs(10, null));

                    if (!onlyHarmonics)
                    {
                        #region <Supply voltage variations> - by definition 10-minute r.m.s. values - Cl.1: pct:90 lim:230V+-10%, pct:10 lim:230V+-15%, pct:0 (min) lim:230V+-15%  

                        // A new MeasurementInfo is built so that settings from the frequency
                        // query, such as an Average value type or Phase.None, cannot carry over
                        // into this one.
                        measurementInfo = new MeasurementInfo();
                        measurementInfo.SourceId = _source.Id;
                        measurementInfo.ChannelGroupId = 0;
                        measurementInfo.Phase = Phase.AB;
                        measurementInfo.QuantityType = QuantityType.ValueLog;
                        measurementInfo.QuantityMeasured = QuantityMeasured.Voltage;
                        measurementInfo.QuantityUnit = QuantityUnit.Volts;
                        measurementInfo.QuantityCharacteristic = QuantityCharacteristic.RMS;
                        measurementInfo.ValueType = SeriesValueType.Maximum;
                        // Wye connections read phase-to-neutral channels (AN, BN, CN); every other
                        // connection reads line-to-line channels (AB, BC, CA), and the same choice
                        // is made for phases 2 and 3 below.
                        if (_physicalConnection == SettingPhysicalConnection.WyeThreeVoltagesThreeCurrents)
                        {
                            measurementInfo.Phase = Phase.AN;
                        }
                        _voltageVariationsU1 = GetMeasurementData(dbContext, measurementInfo);
                        // CheckInterval receives the nominal voltage as the centre and a tenth of
                        // it as the width, for example 230 and 23, with band shares 90/10/0 and a
                        // trailing record value of 10.
                        CheckInterval(_voltageVariationsU1, _nominalVoltage, _nominalVoltage / 10, 90, 10, 0, out voltageIntProb, out voltageDipProb, out voltageSwellProb, 10, "");
                        Model.SummaryInfo.VariationsWithinLimits[0] = voltageIntProb;
                        Model.SummaryInfo.VariationsMissingData[0] = voltageDipProb;
                        Model.SummaryInfo.VariationsOutOfLimits[0] = voltageSwellProb;
                        // A phase fails when its MissingData and OutOfLimits shares together
                        // exceed 5: for example 3 plus 2.5 gives 5.5 and clears Passed, while 3
                        // plus 2 stays at exactly 5 and does not.
                        if (voltageDipProb + voltageSwellProb > 5)
                        {
                            Model.Passed = false;
                        }

                        // SinglePhase measures only phase 1, SplitSinglePhase measures phases 1
                        // and 2, and every other connection measures all three; each phase that is
                        // not measured gets fixed placeholder values instead.
                        if (_physicalConnection != SettingPhysicalConnection.SinglePhase)
                        {
                            // Only Phase changes on the shared query here, so phase 2 reads the
                            // same RMS maximum series as phase 1 on a different channel.
                            measurementInfo.Phase = _physicalConnection == SettingPhysicalConnection.WyeThreeVoltagesThreeCurrents ? Phase.BN : Phase.BC;
                            _voltageVariationsU2 = GetMeasurementData(dbContext, measurementInfo);
                            CheckInterval(_voltageVariationsU2, _nominalVoltage, _nominalVoltage / 10, 90, 10, 0, out voltageIntProb, out voltageDipProb, out voltageSwellProb, 10, "");
                            Model.SummaryInfo.Variations2WithinLimits[0] = voltageIntProb;
                            Model.SummaryInfo.Variations2MissingData[0] = voltageDipProb;
                            Model.SummaryInfo.Variations2OutOfLimits[0] = voltageSwellProb;
                            if (voltageDipProb + voltageSwellProb > 5)
                            {
                                Model.Passed = false;
                            }
                            if (_physicalConnection != SettingPhysicalConnection.SplitSinglePhase)
                            {
                                measurementInfo.Phase = _physicalConnection == SettingPhysicalConnection.WyeThreeVoltagesThreeCurrents ? Phase.CN : Phase.CA;
                                _voltageVariationsU3 = GetMeasurementData(dbContext, measurementInfo);
                                CheckInterval(_voltageVariationsU3, _nominalVoltage, _nominalVoltage / 10, 90, 10, 0, out voltageIntProb, out voltageDipProb, out voltageSwellProb, 10, "");
                                Model.SummaryInfo.Variations3WithinLimits[0] = voltageIntProb;
                                Model.SummaryInfo.Variations3MissingData[0] = voltageDipProb;
                                Model.SummaryInfo.Variations3OutOfLimits[0] = voltageSwellProb;
                                if (voltageDipProb + voltageSwellProb > 5)
                                {
                                    Model.Passed = false;
                                }
                            }
                            else
                            {
                                // Phase 3 of a split single-phase connection is not measured, so
                                // it gets the fixed shares 90/10/0, and these placeholders are
                                // never tested against Passed.
                                Model.SummaryInfo.Variations3WithinLimits[0] = 90;
                                Model.SummaryInfo.Variations3MissingData[0] = 10;
                                Model.SummaryInfo.Variations3OutOfLimits[0] = 0;
                            }
                        }
                        else
                        {
                            // With a single-phase connection both phase 2 and phase 3 get the
                            // fixed 90/10/0 placeholders, and Passed depends only on phase 1.
                            Model.SummaryInfo.Variations2WithinLimits[0] = 90;
                            Model.SummaryInfo.Variations2MissingData[0] = 10;
                            Model.SummaryInfo.Variations2OutOfLimits[0] = 0;
                            Model.SummaryInfo.Variations3WithinLimits[0] = 90;
                            Model.SummaryInfo.Variations3MissingData[0] = 10;
                            Model.SummaryInfo.Variations3OutOfLimits[0] = 0;
                        }

                        #endregion
                    }

                    OnTaskProgressChanged(new ProgressChangedEventArgs(20, null));

                    if (!onlyHarmonics)
                    {
                        #region <Flicker> - 10 min values are derived from 10 consecutive 'short term' flicker severity values Pst - Cl.1: pct:95, lim:1

                        // The flicker query reads the FlickerPLT maximum series with no unit,
                        // using the same phase-selection rules as the voltage variations.
                        measurementInfo = new MeasurementInfo();
                        measurementInfo.SourceId = _source.Id;
                        measurementInfo.ChannelGroupId = 0;
                        measurementInfo.Phase = Phase.AB;
                        measurementInfo.QuantityType = QuantityType.ValueLog;
                        measurementInfo.QuantityMeasured = QuantityMeasured.Voltage;
                        measurementInfo.QuantityUnit = QuantityUnit.None;
                        measurementInfo.QuantityCharacteristic = QuantityCharacteristic.FlickerPLT;
                        measurementInfo.ValueType = SeriesValueType.Maximum;
                        if (_physicalConnection == SettingPhysicalConnection.WyeThreeVoltagesThreeCurrents)
                        {
                            measurementInfo.Phase = Phase.AN;
                        }
                        _flickerU1 = GetMeasurementData(dbContext, measurementInfo);
                        // Here the centre argument is 0 and the width is the configured
                        // FlickerHigh limit, unlike the voltage sections, which are centred on the
                        // nominal value; the trailing arguments are 2 and "yParVoltage".
                        CheckInterval(_flickerU1, 0, Model.LimitValues.FlickerHigh, 90, 10, 0, out voltageIntProb, out voltageDipProb, out voltageSwellProb, 2, "yParVoltage");
                        Model.SummaryInfo.FlickerWithinLimits[0] = voltageIntProb;
                        Model.SummaryInfo.FlickerMissingData[0] = voltageDipProb;
                        Model.SummaryInfo.FlickerOutOfLimits[0] = voltageSwellProb;
                        if (voltageDipProb + voltageSwellProb > 5)
                        {
                            Model.Passed = false;
                        }

                        // The phase 2 and phase 3 flicker checks follow the same connection
                        // branching and the same fail threshold of 5 as phase 1.
                        if (_physicalConnection != SettingPhysicalConnection.SinglePhase)
                        {
                            measurementInfo.Phase = _physicalConnection == SettingPhysicalConnection.WyeThreeVoltagesThreeCurrents ? Phase.BN : Phase.BC;
                            _flickerU2 = GetMeasurementData(dbContext, measurementInfo);
                            CheckInterval(_flickerU2, 0, Model.LimitValues.FlickerHigh, 90, 10, 0, out voltageIntProb, out voltageDipProb, out voltageSwellProb, 2, "yParVoltage");
                            Model.SummaryInfo.Flicker2WithinLimits[0] = voltageIntProb;
                            Model.SummaryInfo.Flicker2MissingData[0] = voltageDipProb;
                            Model.SummaryInfo.Flicker2OutOfLimits[0] = voltageSwellProb;
                            if (voltageDipProb + voltageSwellProb > 5)
                            {
                                Model.Passed = false;
                            }
                            if (_physicalConnection != SettingPhysicalConnection.SplitSinglePhase)
                            {
                                measurementInfo.Phase = _physicalConnection == SettingPhysicalConnection.WyeThreeVoltagesThreeCurrents ? Phase.CN : Phase.CA;
                                _flickerU3 = GetMeasurementData(dbContext, measurementInfo);
                                CheckInterval(_flickerU3, 0, Model.LimitValues.FlickerHigh, 90, 10, 0, out voltageIntProb, out voltageDipProb, out voltageSwellProb, 2, "yParVoltage");
                                Model.SummaryInfo.Flicker3WithinLimits[0] = voltageIntProb;
                                Model.SummaryInfo.Flicker3MissingData[0] = voltageDipProb;
                                Model.SummaryInfo.Flicker3OutOfLimits[0] = voltageSwellProb;
                                if (voltageDipProb + voltageSwellProb > 5)
                                {
                                    Model.Passed = false;
                                }
                            }
                            else
                            {
                                // The placeholder shares for unmeasured flicker phases match those
                                // used for the other sections: 90 within, 10 missing, 0 out.
                                Model.SummaryInfo.Flicker3WithinLimits[0] = 90;
                                Model.SummaryInfo.Flicker3MissingData[0] = 10;
                                Model.SummaryInfo.Flicker3OutOfLimits[0] = 0;
                            }
                        }
                        else
                        {
                            Model.SummaryInfo.Flicker2WithinLimits[0] = 90;
                            Model.SummaryInfo.Flicker2MissingData[0] = 10;
                            Model.SummaryInfo.Flicker2OutOfLimits[0] = 0;
                            Model.SummaryInfo.Flicker3WithinLimits[0] = 90;
                            Model.SummaryInfo.Flicker3MissingData[0] = 10;
                            Model.SummaryInfo.Flicker3OutOfLimits[0] = 0;
                        }

                        #endregion
                    }

                    OnTaskProgressChanged(new ProgressChangedEventArgs(30, null));
                    if (!onlyHarmonics)
                    {
                        #region <Voltage unbalance> - 10 min intervals - Cl.1: 95pct <= 2%

                        // Unbalance is one quantity for the whole system, read on Phase.Plus with
                        // the S2S1 characteristic and QuantityMeasured.None, so it has no
                        // per-phase branches and no placeholders.
                        measurementInfo = new MeasurementInfo();
                        measurementInfo.SourceId = _source.Id;
                        measurementInfo.ChannelGroupId = 0;
                        measurementInfo.Phase = Phase.Plus;
                        measurementInfo.QuantityType = QuantityType.ValueLog;
                        measurementInfo.QuantityMeasured = QuantityMeasured.None;
                        measurementInfo.QuantityUnit = QuantityUnit.Percent;
                        measurementInfo.QuantityCharacteristic = QuantityCharacteristic.S2S1;
                        measurementInfo.ValueType = SeriesValueType.Maximum;
                        _voltageUnbalance = GetMeasurementData(dbContext, measurementInfo);
                        // Unbalance uses the 99/1/0 band shares, like the frequency check, with 0
                        // as the centre and UnbalanceHigh as the width.
                        CheckInterval(_voltageUnbalance, 0, Model.LimitValues.UnbalanceHigh, 99, 1, 0, out voltageIntProb, out voltageDipProb, out voltageSwellProb, 10, "");
                        Model.SummaryInfo.UnbalanceWithinLimits[0] = voltageIntProb;
                        Model.SummaryInfo.UnbalanceMissingData[0] = voltageDipProb;
                        Model.SummaryInfo.UnbalanceOutOfLimits[0] = voltageSwellProb;
                        if (voltageDipProb + voltageSwellProb > 5)
                        {
                            Model.Passed = false;
                        }
                        #endregion

                    }

                    OnTaskProgressChanged(new ProgressChangedEventArgs(40, null));
                    if (!onlyHarmonics)
                    {
                        #region <THD u> 1,5s angled at 3s intervals

                        // The THD query reads the TotalThd maximum series in percent, using the
                        // same phase selection and connection branching as flicker.
                        measurementInfo = new MeasurementInfo();
                        measurementInfo.SourceId = _source.Id;
                        measurementInfo.ChannelGroupId = 0;
                        measurementInfo.Phase = Phase.AB;
                        measurementInfo.QuantityType = QuantityType.ValueLog;
                        measurementInfo.QuantityMeasured = QuantityMeasured.Voltage;
                        measurementInfo.QuantityUnit = QuantityUnit.Percent;
                        measurementInfo.QuantityCharacteristic = QuantityCharacteristic.TotalThd;
                        measurementInfo.ValueType = SeriesValueType.Maximum;
                        if (_physicalConnection == SettingPhysicalConnection.WyeThreeVoltagesThreeCurrents)
                        {
                            measurementInfo.Phase = Phase.AN;
                        }
                        thdVoltagePhase1 = GetMeasurementData(dbContext, measurementInfo);
                        // ThdHigh from the model's limit values is the width passed to
                        // CheckInterval, with a centre of 0 and band shares 90/10/0.
                        CheckInterval(thdVoltagePhase1, 0, Model.LimitValues.ThdHigh, 90, 10, 0, out voltageIntProb, out voltageDipProb, out voltageSwellProb, 10, "");
                        Model.SummaryInfo.ThdWithinLimits[0] = voltageIntProb;
                        Model.SummaryInfo.ThdMissingData[0] = voltageDipProb;
                        Model.SummaryInfo.ThdOutOfLimits[0] = voltageSwellProb;
                        if (voltageDipProb + voltageSwellProb > 5)
                        {
                            Model.Passed = false;
                        }

                        // The THD checks for phases 2 and 3 store into the Thd2 and Thd3 arrays
                        // and clear Passed on the same sum-above-5 rule.
                        if (_physicalConnection != SettingPhysicalConnection.SinglePhase)
                        {
                            measurementInfo.Phase = _physicalConnection == SettingPhysicalConnection.WyeThreeVoltagesThreeCurrents ? Phase.BN : Phase.BC;
                            thdVoltagePhase2 = GetMeasurementData(dbContext, measurementInfo);
                            CheckInterval(thdVoltagePhase2, 0, Model.LimitValues.ThdHigh, 90, 10, 0, out voltageIntProb, out voltageDipProb, out voltageSwellProb, 10, "");
                            Model.SummaryInfo.Thd2WithinLimits[0] = voltageIntProb;
                            Model.SummaryInfo.Thd2MissingData[0] = voltageDipProb;
                            Model.SummaryInfo.Thd2OutOfLimits[0] = voltageSwellProb;
                            if (voltageDipProb + voltageSwellProb > 5)
                            {
                                Model.Passed = false;
                            }
                            if (_physicalConnection != SettingPhysicalConnection.SplitSinglePhase)
                            {
                                measurementInfo.Phase = _physicalConnection == SettingPhysicalConnection.WyeThreeVoltagesThreeCurrents ? Phase.CN : Phase.CA;
                                thdVoltagePhase3 = GetMeasurementData(dbContext, measurementInfo);
                                CheckInterval(thdVoltagePhase3, 0, Model.LimitValues.ThdHigh, 90, 10, 0, out voltageIntProb, out voltageDipProb, out voltageSwellProb, 10, "");
                                Model.SummaryInfo.Thd3WithinLimits[0] = voltageIntProb;
                                Model.SummaryInfo.Thd3MissingData[0] = voltageDipProb;
                                Model.SummaryInfo.Thd3OutOfLimits[0] = voltageSwellProb;
                                if (voltageDipProb + voltageSwellProb > 5)
                                {
                                    Model.Passed = false;
                                }
                            }
                            else
                            {
                                Model.SummaryInfo.Thd3WithinLimits[0] = 90;
                                Model.SummaryInfo.Thd3MissingData[0] = 10;
                                Model.SummaryInfo.Thd3OutOfLimits[0] = 0;
                            }
                        }
                        else
                        {
                            // The single-phase placeholders for THD are written without any query
                            // being run.
                            Model.SummaryInfo.Thd2WithinLimits[0] = 90;
                            Model.SummaryInfo.Thd2MissingData[0] = 10;
                            Model.SummaryInfo.Thd2OutOfLimits[0] = 0;
                            Model.SummaryInfo.Thd3WithinLimits[0] = 90;
                            Model.SummaryInfo.Thd3MissingData[0] = 10;
                            Model.SummaryInfo.Thd3OutOfLimits[0] = 0;
                        }

                        #endregion
                    }

                    // The harmonic and interharmonic sections below run regardless of
                    // onlyHarmonics, and phase1 is their starting phase.
                    OnTaskProgressChanged(new ProgressChangedEventArgs(60, null));
                    Phase phase1 = Phase.AB;
                    if (_physicalConnection == SettingPhysicalConnection.WyeThreeVoltagesThreeCurrents)
                    {
                        phase1 = Phase.AN;
                    }

                    #region <Harmonics> -  means average for 10 min - Cl.1: pct:95, over interval 1 week, lim is table based

                    // ChannelGroupId starts at 0 here, but the loop below overwrites it with each
                    // harmonic order before every query.
                    measurementInfo = new MeasurementInfo();
                    measurementInfo.SourceId = _source.Id;
                    measurementInfo.ChannelGroupId = 0;
                    measurementInfo.Phase = phase1;
                    measurementInfo.QuantityType = QuantityType.ValueLog;
                    measurementInfo.QuantityMeasured = QuantityMeasured.Voltage;
                    measurementInfo.QuantityUnit = QuantityUnit.Percent;
                    measurementInfo.QuantityCharacteristic = QuantityCharacteristic.HRMS;
                    // Harmonic and interharmonic queries read the RMS value type, not Maximum as
                    // in the earlier sections.
                    measurementInfo.ValueType = SeriesValueType.RMS;
                    if (_physicalConnection == SettingPhysicalConnection.WyeThreeVoltagesThreeCurrents)
                    {
                        measurementInfo.Phase = Phase.AN;
                    }

                    // These accumulators sum the MissingData and OutOfLimits shares over the
                    // harmonic orders that have data; the WithinLimits output of each
                    // CheckInterval call is not summed, because it is rebuilt later as 100 minus
                    // the two averages.
                    float avgNotExceed = 0, avgUnacceptable = 0;
                    int count = 0;
                    // Orders 1 to 25 are queried one at a time, each with its own order number in
                    // ChannelGroupId.
                    for (int i = 1; i <= 25; i++)
                    {
                        measurementInfo.ChannelGroupId = i; // set number of harmonic to measure
                        _harmonicsU1 = GetMeasurementData(dbContext, measurementInfo);

                        // An order with no data is skipped and does not count toward the average,
                        // so missing orders do not drag the result toward 0.
                        if (_harmonicsU1.Count == 0) { continue; }

                        count++;

                        foreach (var item in _harmonicsU1)
                        {
                            // Each value is rewritten in place as a percentage of the nominal
                            // voltage; for example 11.5 V at a nominal of 230 V gives 11.5 / 2.3 =
                            // 5, and after the loop _harmonicsU1 holds these percentages, not
                            // volts.
                            item.Value = (item.Value / (_nominalVoltage / 100d)); // Get the relative U of the harmonic
                        }

                        // above harmonic 25 the limit is 100 => line inf
                        float lim = i > 25 ? 100 : CalculateHarmonicFromLimit(i);
                        // The limit for each order comes from CalculateHarmonicFromLimit(i) and is
                        // used as the width around a centre of 0.
                        CheckInterval(_harmonicsU1, 0, lim, 90, 10, 0, out voltageIntProb, out voltageDipProb, out voltageSwellProb, 10, "");
                        avgNotExceed += voltageDipProb;
                        avgUnacceptable += voltageSwellProb;
                    }

                    // Without this check, a phase with no harmonic data at all would divide by
                    // zero; instead the averages stay 0 and WithinLimits becomes 100.
                    if (count > 0)
                    {
                        // For example, if orders 3 and 5 have data with MissingData shares 2 and
                        // 4, the average is (2 + 4) / 2 = 3.
                        avgNotExceed /= count; // calculate average flag values
                        avgUnacceptable /= count;
                    }
                    // WithinLimits is derived rather than averaged: with averages of 3 and 1.5 it
                    // is 100 - 3 - 1.5 = 95.5.
                    Model.SummaryInfo.HarmonicsWithinLimits[0] = 100 - avgNotExceed - avgUnacceptable;
                    Model.SummaryInfo.HarmonicsMissingData[0] = avgNotExceed;
                    Model.SummaryInfo.HarmonicsOutOfLimits[0] = avgUnacceptable;
                    // Passed is judged on the averages, so one order far out of limits can be
                    // diluted by many orders that are within them; 2 + 1.5 = 3.5 passes and 4 +
                    // 1.5 = 5.5 fails.
                    if (avgUnacceptable + avgNotExceed > 5)
                    {
                        Model.Passed = false;
                    }

                    if (_physicalConnection != SettingPhysicalConnection.SinglePhase)
                    {
                        // The accumulators and count must be reset before each phase, or phase 2
                        // would average in the phase 1 results.
                        measurementInfo.Phase = _physicalConnection == SettingPhysicalConnection.WyeThreeVoltagesThreeCurrents ? Phase.BN : Phase.BC;
                        avgNotExceed = 0;
                        avgUnacceptable = 0;
                        count = 0;
                        for (int i = 1; i <= 25; i++)
                        {
                            measurementInfo.ChannelGroupId = i; // set number of harmonic to measure
                            _harmonicsU2 = GetMeasurementData(dbContext, measurementInfo);

                            if (_harmonicsU2.Count == 0) { continue; }
							
                            count++;

                            foreach (var item in _harmonicsU2)
                            {
                                item.Value = (item.Value / (_nominalVoltage / 100d)); // Get the relative U of the harmonic
                            }

                            // above harmonic 25 the limit is 100 => line inf
                            float lim = i > 25 ? 100 : CalculateHarmonicFromLimit(i);
                            CheckInterval(_harmonicsU2, 0, lim, 90, 10, 0, out voltageIntProb, out voltageDipProb, out voltageSwellProb, 10, "");
                            avgNotExceed += voltageDipProb;
                            avgUnacceptable += voltageSwellProb;
                        }

                        // Here the averages are divided by count without the zero check used for
                        // phase 1.
                        avgNotExceed /= count; // calculate average flag values
                        avgUnacceptable /= count;
                        Model.SummaryInfo.Harmonics2WithinLimits[0] = 100 - avgNotExceed - avgUnacceptable;
                        Model.SummaryInfo.Harmonics2MissingData[0] = avgNotExceed;
                        Model.SummaryInfo.Harmonics2OutOfLimits[0] = avgUnacceptable;
                        if (avgUnacceptable + avgNotExceed > 5)
                        {
                            Model.Passed = false;
                        }
                        // Phase 3 harmonics are measured for every connection except SinglePhase
                        // and SplitSinglePhase.
                        if (_physicalConnection != SettingPhysicalConnection.SplitSinglePhase)
                        {
                            measurementInfo.Phase = _physicalConnection == SettingPhysicalConnection.WyeThreeVoltagesThreeCurrents ? Phase.CN : Phase.CA;
                            avgNotExceed = 0;
                            avgUnacceptable = 0;
                            count = 0;
                            for (int i = 1; i <= 25; i++)
                            {
                                measurementInfo.ChannelGroupId = i; // set number of harmonic to measure
                                _harmonicsU3 = GetMeasurementData(dbContext, measurementInfo);

                                if (_harmonicsU3.Count == 0) { continue; }
								
                                count++;

                                foreach (var item in _harmonicsU3)
                                {
                                    item.Value = (item.Value / (_nominalVoltage / 100d)); // Get the relative U of the harmonic
                                }

                                // above harmonic 25 the limit is 100 => line inf
                                float lim = i > 25 ? 100 : CalculateHarmonicFromLimit(i);
                                CheckInterval(_harmonicsU3, 0, lim, 90, 10, 0, out voltageIntProb, out voltageDipProb, out voltageSwellProb, 10, "");
                                avgNotExceed += voltageDipProb;
                                avgUnacceptable += voltageSwellProb;
                            }

                            avgNotExceed /= count; // calculate average flag values
                            avgUnacceptable /= count;
                            Model.SummaryInfo.Harmonics3WithinLimits[0] = 100 - avgNotExceed - avgUnacceptable;
                            Model.SummaryInfo.Harmonics3MissingData[0] = avgNotExceed;
                            Model.SummaryInfo.Harmonics3OutOfLimits[0] = avgUnacceptable;
                            if (avgUnacceptable + avgNotExceed > 5)
                            {
                                Model.Passed = false;
                            }
                        }
                        else
                        {
                            // Unmeasured harmonic phases receive the same 90/10/0 placeholders as
                            // the earlier sections.
                            Model.SummaryInfo.Harmonics3WithinLimits[0] = 90;
                            Model.SummaryInfo.Harmonics3MissingData[0] = 10;
                            Model.SummaryInfo.Harmonics3OutOfLimits[0] = 0;
                        }
                    }
                    else
                    {
                        Model.SummaryInfo.Harmonics2WithinLimits[0] = 90;
                        Model.SummaryInfo.Harmonics2MissingData[0] = 10;
                        Model.SummaryInfo.Harmonics2OutOfLimits[0] = 0;
                        Model.SummaryInfo.Harmonics3WithinLimits[0] = 90;
                        Model.SummaryInfo.Harmonics3MissingData[0] = 10;
                        Model.SummaryInfo.Harmonics3OutOfLimits[0] = 0;
                    }

                    #endregion

                    OnTaskProgressChanged(new ProgressChangedEventArgs(80, null));

                    #region <Interharmonics> - means average for 10 min - Cl.1: pct:95, over interval 1 week, lim is table based

                    // A new query is built for interharmonics so that the ChannelGroupId and other
                    // settings left by the harmonic loops do not carry over.
                    measurementInfo = new MeasurementInfo();
                    measurementInfo.SourceId = _source.Id;
                    measurementInfo.ChannelGroupId = 0;
                    measurementInfo.Phase = phase1;
                    measurementInfo.QuantityType = QuantityType.ValueLog;
                    measurementInfo.QuantityMeasured = QuantityMeasured.Voltage;
                    measurementInfo.QuantityUnit = QuantityUnit.Percent;
                    // This is the same query as for harmonics, apart from the InterharmonicRMS
                    // characteristic.
                    measurementInfo.QuantityCharacteristic = QuantityCharacteristic.InterharmonicRMS;
                    measurementInfo.ValueType = SeriesValueType.RMS;
                    if (_physicalConnection == SettingPhysicalConnection.WyeThreeVoltagesThreeCurrents)
                    {
                        measurementInfo.Phase = Phase.AN;
                    }

                    // The accumulators are reused from the harmonic section and must be zeroed
                    // again here.
                    avgNotExceed = 0;
                    avgUnacceptable = 0;
                    count = 0;
                    // Interharmonic groups start at 0, not 1, so 26 groups are queried per phase.
                    for (int i = 0; i <= 25; i++)
                    {
                        measurementInfo.ChannelGroupId = i; // set number of harmonic to measure
                        _interharmonicsU1 = GetMeasurementData(dbContext, measurementInfo);

                        if (_interharmonicsU1.Count == 0) { continue; }
						
                        count++;

                        // The values are compared against CalculateHarmonicFromLimit(i) as read,
                        // without the percent-of-nominal rescaling applied to the harmonic values.
                        float lim = i > 25 ? 100 : CalculateHarmonicFromLimit(i);
                        CheckInterval(_interharmonicsU1, 0, lim, 90, 10, 0, out voltageIntProb, out voltageDipProb, out voltageSwellProb, 10, "");
                        avgNotExceed += voltageDipProb;
                        avgUnacceptable += voltageSwellProb;
                    }

                    // As for phase 1 harmonics, a phase with no interharmonic data keeps averages
                    // of 0 and reports 100 within limits.
                    if (count > 0)
                    {
                        avgNotExceed /= count; // calculate average flag values
                        avgUnacceptable /= count;
                    }
                    // The result is derived the same way as for harmonics: WithinLimits is 100
                    // minus the two averaged shares.
                    Model.SummaryInfo.InterharmonicsWithinLimits[0] = 100 - avgNotExceed - avgUnacceptable;
                    Model.SummaryInfo.InterharmonicsMissingData[0] = avgNotExceed;
                    Model.SummaryInfo.InterharmonicsOutOfLimits[0] = avgUnacceptable;
                    if (avgUnacceptable + avgNotExceed > 5)
                    {
                        Model.Passed = false;
                    }

                    // Phase 2 and phase 3 interharmonics repeat the loop with the phase changed
                    // and the accumulators reset, following the same connection branching as
                    // harmonics.
                    if (_physicalConnection != SettingPhysicalConnection.SinglePhase)
                    {
                        measurementInfo.Phase = _physicalConnection == SettingPhysicalConnection.WyeThreeVoltagesThreeCurrents ? Phase.BN : Phase.BC;
                        avgNotExceed = 0;
                        avgUnacceptable = 0;
                        count = 0;
                        for (int i = 0; i <= 25; i++)
                        {
                            measurementInfo.ChannelGroupId = i; // set number of harmonic to measure
                            _interharmonicsU2 = GetMeasurementData(dbContext, measurementInfo);

                            if (_interharmonicsU2.Count == 0) { continue; }
							
                            count++;

                            float lim = i > 25 ? 100 : CalculateHarmonicFromLimit(i);
                            CheckInterval(_interharmonicsU2, 0, lim, 90, 10, 0, out voltageIntProb, out voltageDipProb, out voltageSwellProb, 10, "");
                            avgNotExceed += voltageDipProb;
                            avgUnacceptable += voltageSwellProb;
                        }

                        // The phase 2 averages are taken over the groups that returned data.
                        avgNotExceed /= count; // calculate average flag values
                        avgUnacceptable /= count;
                        Model.SummaryInfo.Interharmonics2WithinLimits[0] = 100 - avgNotExceed - avgUnacceptable;
                        Model.SummaryInfo.Interharmonics2MissingData[0] = avgNotExceed;
                        Model.SummaryInfo.Interharmonics2OutOfLimits[0] = avgUnacceptable;
                        if (avgUnacceptable + avgNotExceed > 5)
                        {
                            Model.Passed = false;
                        }
                        if (_physicalConnection != SettingPhysicalConnection.SplitSinglePhase)
                        {
                            measurementInfo.Phase = _physicalConnection == SettingPhysicalConnection.WyeThreeVoltagesThreeCurrents ? Phase.CN : Phase.CA;
                            avgNotExceed = 0;
                            avgUnacceptable = 0;
                            count = 0;
                            for (int i = 0; i <= 25; i++)
                            {
                                measurementInfo.ChannelGroupId = i; // set number of harmonic to measure
                                _interharmonicsU3 = GetMeasurementData(dbContext, measurementInfo);

                                if (_interharmonicsU3.Count == 0) { continue; }
								
                                count++;

                                float lim = i > 25 ? 100 : CalculateHarmonicFromLimit(i);
                                CheckInterval(_interharmonicsU3, 0, lim, 90, 10, 0, out voltageIntProb, out voltageDipProb, out voltageSwellProb, 10, "");
                                avgNotExceed += voltageDipProb;
                                avgUnacceptable += voltageSwellProb;
                            }

                            avgNotExceed /= count; // calculate average flag values
                            avgUnacceptable /= count;
                            Model.SummaryInfo.Interharmonics3WithinLimits[0] = 100 - avgNotExceed - avgUnacceptable;
                            Model.SummaryInfo.Interharmonics3MissingData[0] = avgNotExceed;
                            Model.SummaryInfo.Interharmonics3OutOfLimits[0] = avgUnacceptable;
                            if (avgUnacceptable + avgNotExceed > 5)
                            {
                                Model.Passed = false;
                            }
                        }
                        else
                        {
                            // A split single-phase connection gets the fixed placeholder values
                            // for phase 3 interharmonics.
                            Model.SummaryInfo.Interharmonics3WithinLimits[0] = 90;
                            Model.SummaryInfo.Interharmonics3MissingData[0] = 10;
                            Model.SummaryInfo.Interharmonics3OutOfLimits[0] = 0;
                        }
                    }
                    else
                    {
                        // A single-phase connection gets placeholders for both phase 2 and phase 3
                        // interharmonics.
                        Model.SummaryInfo.Interharmonics2WithinLimits[0] = 90;
                        Model.SummaryInfo.Interharmonics2MissingData[0] = 10;
                        Model.SummaryInfo.Interharmonics2OutOfLimits[0] = 0;
                        Model.SummaryInfo.Interharmonics3WithinLimits[0] = 90;
                        Model.SummaryInfo.Interharmonics3MissingData[0] = 10;
                        Model.SummaryInfo.Interharmonics3OutOfLimits[0] = 0;
                    }

                    #endregion

                    // Progress reaches 100 only when every section has finished; on an exception
                    // the last reported value stays where it was.
                    OnTaskProgressChanged(new ProgressChangedEventArgs(100, null));
                }
                // True only means that no exception occurred; whether the report passed is carried
                // separately in Model.Passed.
                return true;
            }
            catch (Exception ex)
            {
                // The error is published through the event aggregator when there is one; otherwise
                // it is appended to _errorBuilder together with the exception message.
                if (eventAggregator != null)
                {
                    eventAggregator.PublicError(Resources.CalcDataForEn50160FailedMessage, ex);
                }
                else
                {
                    _errorBuilder.AppendLine(Resources.CalcDataForEn50160FailedMessage + ": " + ex.Message);
                }
            }
            // Reached only after the catch block has run, telling the caller that the summary
            // values are incomplete.
            return false;
        }
    }
}
