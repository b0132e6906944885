using System;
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
            // Progress goes out as 0, 10, 20, 30, 40, 60, 80 and 100 across the sections. Sections
            // skipped by onlyHarmonics still publish their step, so the bar always reaches 100 on
            // success.
            try
            {
                EventPublisher.Publish(this, StateInfo.Create(0));

                // One context serves every query in the run and is disposed when the block ends,
                // including when an exception jumps to the catch.
                using (var dbContext = DataContextFactory.Context)
                {
                    // create reusable objects
                    MeasurementInfo measurementInfo;
                    // These three floats are reused as out targets by every CheckInterval call.
                    // Each value is only meaningful until the next check overwrites it, so it must
                    // be published before the next call.
                    float voltageDipProb, voltageSwellProb, voltageIntProb;

                    measurementInfo = MeasurementInfoBuilder.Create(this);

                    if (!onlyHarmonics)
                    {
                        #region <Power frequency> - it means an r.m.s. average of the fundamental frequency measured over 10 sec. - Cl.1 50Hz, range 99,5-100,5%
                        if (_isCbmPqDevice)
                        {
                            // This first query runs with the filter built from this instance and
                            // its own value type. The next call reuses the same object with only
                            // the value type switched to Average, so these two calls must stay in
                            // this order.
                            _powerFrequencyX = GetValues(dbContext, measurementInfo);
                            measurementInfo.SetFilterValueType(SeriesValueType.Average);
                            _powerFrequencyY = GetValues(dbContext, measurementInfo);
                            // The CBM device path checks a pair of series (X and Y) with the band
                            // split 90/10/0. The other path below uses 99/1/0 on a single series,
                            // so the two device kinds are judged against different band shares.
                            FlagHelper.CheckInterval(this, _powerFrequencyX, _powerFrequencyY, SettingInfoHelper.GetNominalFrequency(SettingsHelper.GetSetting(DeviceObject)), SettingInfoHelper.GetToleranceFrequency(SettingsHelper.GetSetting(DeviceObject)), 90, 10, 0, out voltageIntProb, out voltageDipProb, out voltageSwellProb);
                        }
                        else
                        {
                            _powerFrequency = GetValues(dbContext, measurementInfo);

                            // An empty result for the default phase is retried with Phase.None.
                            // That way a device that only records the phase-less series still gets
                            // a frequency result instead of an empty one.
                            if (_powerFrequency.Count == 0)
                            {
                                // No data for phase 1, maybe only phase 4
                                measurementInfo.SetFilterPhase(Phase.None);
                                _powerFrequency = GetValues(dbContext, measurementInfo);
                            }

                            // This call passes 99/1/0 as the band shares and 10 with
                            // StateFlags.CarryOverBroken as the trailing arguments, the same
                            // trailing pair used by most of the sections below.
                            FlagHelper.CheckInterval(this, _powerFrequency, SettingInfoHelper.GetNominalFrequency(SettingsHelper.GetSetting(DeviceObject)), SettingInfoHelper.GetToleranceFrequency(SettingsHelper.GetSetting(DeviceObject)), 99, 1, 0, out voltageIntProb, out voltageDipProb, out voltageSwellProb, 10, StateFlags.CarryOverBroken);
                        }

                        // Despite their names, the three out values are just the three band
                        // results in order. The first goes to the "Prob" flag, the second to the
                        // plain flag and the third to the "Unacceptable" flag. Every section below
                        // maps them the same way.
                        ActionHelper.PublishOrUpdateFlag(FlagInfoHelper.Get(DeviceObject).PowerFrequencyProb, 0, voltageIntProb);
                        ActionHelper.PublishOrUpdateFlag(FlagInfoHelper.Get(DeviceObject).PowerFrequency, 0, voltageDipProb);
                        ActionHelper.PublishOrUpdateFlag(FlagInfoHelper.Get(DeviceObject).PowerFrequencyUnacceptable, 0, voltageSwellProb);

                        // Frequency uses a tighter trigger than the other sections. A combined
                        // share above 0.5 of the second and third bands clears the carry-over
                        // flag, where the others need more than 5.
                        if (voltageDipProb + voltageSwellProb > 0.5)
                        {
                            SetCarryOverFlag(DeviceObject, false);
                        }
                        #endregion
                    }

                    EventPublisher.Publish(this, StateInfo.Create(10));

                    if (!onlyHarmonics)
                    {
                        #region <Supply voltage variations> - by definition 10-minute r.m.s. values - Cl.1: pct:90 lim:230V+-10%, pct:10 lim:230V+-15%, pct:0 (min) lim:230V+-15%  

                        // A fresh MeasurementInfo is built for each section so filters set by an
                        // earlier section, such as value type or harmonic order, do not carry into
                        // this query.
                        measurementInfo = MeasurementInfoBuilder.Create();
                        measurementInfo.SetFilterSource(_source.Id);
                        measurementInfo.SetFilterHarmonic(0);
                        measurementInfo.SetFilterPhase(Phase.AllUrms);
                        measurementInfo.SetFilterQuantityType(QuantityType.Specific);
                        measurementInfo.SetFilterQuantityMeasured(QuantityMeasured.LtePres);
                        measurementInfo.SetFilterQuantityUnit(QuantityUnit.V);
                        measurementInfo.SetFilterQuantityCharacteristic(QuantityCharacteristic.Um);
                        measurementInfo.SetFilterValueType(SeriesValueType.Maximum);
                        // A phase-to-neutral single-voltage connection reads the Crms family of
                        // phases instead of the Urms ones. The same substitution repeats in every
                        // section below.
                        if (_physicalConnection == SettingPhysicalConnection.SingleVoltagePhaseToNeutral)
                        {
                            measurementInfo.SetFilterPhase(Phase.AllCrms);
                        }
                        _voltageVariationsU1 = GetValues(dbContext, measurementInfo);
                        FlagHelper.CheckInterval(this, _voltageVariationsU1, SettingInfoHelper.GetNominalVoltage(SettingsHelper.GetSetting(DeviceObject)), SettingInfoHelper.GetToleranceVoltage(SettingsHelper.GetSetting(DeviceObject)), 90, 10, 0, out voltageIntProb, out voltageDipProb, out voltageSwellProb, 10, StateFlags.CarryOverBroken);
                        ActionHelper.PublishOrUpdateFlag(FlagInfoHelper.Get(DeviceObject).VoltageInterruptProbPhase1, 0, voltageIntProb);
                        ActionHelper.PublishOrUpdateFlag(FlagInfoHelper.Get(DeviceObject).VoltageDipsProbPhase1, 0, voltageDipProb);
                        ActionHelper.PublishOrUpdateFlag(FlagInfoHelper.Get(DeviceObject).VoltageSwellsProbPhase1, 0, voltageSwellProb);
                        // Carry-over is cleared once the second and third bands together exceed 5.
                        // Each phase is tested on its own, and one failing phase is enough.
                        if (voltageDipProb + voltageSwellProb > 5)
                        {
                            SetCarryOverFlag(DeviceObject, false);
                        }

                        // A delta connection is handled as one measured voltage, so phases 2 and 3
                        // are skipped and get fixed flag values instead.
                        if (_physicalConnection != SettingPhysicalConnection.SingleVoltageDelta)
                        {
                            // The phase filter is the only thing changed on the reused object, so
                            // phase 2 runs with exactly the same quantity filters as phase 1.
                            measurementInfo.SetFilterPhase(_physicalConnection == SettingPhysicalConnection.SingleVoltagePhaseToNeutral ? Phase.BurmsCrms : Phase.BrmsArms);
                            _voltageVariationsU2 = GetValues(dbContext, measurementInfo);
                            FlagHelper.CheckInterval(this, _voltageVariationsU2, SettingInfoHelper.GetNominalVoltage(SettingsHelper.GetSetting(DeviceObject)), SettingInfoHelper.GetToleranceVoltage(SettingsHelper.GetSetting(DeviceObject)), 90, 10, 0, out voltageIntProb, out voltageDipProb, out voltageSwellProb, 10, StateFlags.CarryOverBroken);
                            ActionHelper.PublishOrUpdateFlag(FlagInfoHelper.Get(DeviceObject).VoltageInterruptProbPhase2, 0, voltageIntProb);
                            ActionHelper.PublishOrUpdateFlag(FlagInfoHelper.Get(DeviceObject).VoltageDipsProbPhase2, 0, voltageDipProb);
                            ActionHelper.PublishOrUpdateFlag(FlagInfoHelper.Get(DeviceObject).VoltageSwellsProbPhase2, 0, voltageSwellProb);
                            if (voltageDipProb + voltageSwellProb > 5)
                            {
                                SetCarryOverFlag(DeviceObject, false);
                            }
                            // A phase-to-phase connection has two measured voltages, so only phase
                            // 3 falls back to fixed values.
                            if (_physicalConnection != SettingPhysicalConnection.SingleVoltagePhaseToPhase)
                            {
                                measurementInfo.SetFilterPhase(_physicalConnection == SettingPhysicalConnection.SingleVoltagePhaseToNeutral ? Phase.CrmsArmsBrms : Phase.CrmsArms);
                                _voltageVariationsU3 = GetValues(dbContext, measurementInfo);
                                FlagHelper.CheckInterval(this, _voltageVariationsU3, SettingInfoHelper.GetNominalVoltage(SettingsHelper.GetSetting(DeviceObject)), SettingInfoHelper.GetToleranceVoltage(SettingsHelper.GetSetting(DeviceObject)), 90, 10, 0, out voltageIntProb, out voltageDipProb, out voltageSwellProb, 10, StateFlags.CarryOverBroken);
                                ActionHelper.PublishOrUpdateFlag(FlagInfoHelper.Get(DeviceObject).VoltageInterruptProbPhase3, 0, voltageIntProb);
                                ActionHelper.PublishOrUpdateFlag(FlagInfoHelper.Get(DeviceObject).VoltageDipsProbPhase3, 0, voltageDipProb);
                                ActionHelper.PublishOrUpdateFlag(FlagInfoHelper.Get(DeviceObject).VoltageSwellsProbPhase3, 0, voltageSwellProb);
                                if (voltageDipProb + voltageSwellProb > 5)
                                {
                                    SetCarryOverFlag(DeviceObject, false);
                                }
                            }
                            else
                            {
                                // Phases that are not measured get the fixed shares 90/10/0 rather
                                // than being left unset. Report consumers therefore always find
                                // all three phases populated. The same fixed triple is used in
                                // every section.
                                ActionHelper.PublishOrUpdateFlag(FlagInfoHelper.Get(DeviceObject).VoltageInterruptProbPhase3, 0, 90);
                                ActionHelper.PublishOrUpdateFlag(FlagInfoHelper.Get(DeviceObject).VoltageDipsProbPhase3, 0, 10);
                                ActionHelper.PublishOrUpdateFlag(FlagInfoHelper.Get(DeviceObject).VoltageSwellsProbPhase3, 0, 0);
                            }
                        }
                        else
                        {
                            ActionHelper.PublishOrUpdateFlag(FlagInfoHelper.Get(DeviceObject).VoltageInterruptProbPhase2, 0, 90);
                            ActionHelper.PublishOrUpdateFlag(FlagInfoHelper.Get(DeviceObject).VoltageDipsProbPhase2, 0, 10);
                            ActionHelper.PublishOrUpdateFlag(FlagInfoHelper.Get(DeviceObject).VoltageSwellsProbPhase2, 0, 0);
                            ActionHelper.PublishOrUpdateFlag(FlagInfoHelper.Get(DeviceObject).VoltageInterruptProbPhase3, 0, 90);
                            ActionHelper.PublishOrUpdateFlag(FlagInfoHelper.Get(DeviceObject).VoltageDipsProbPhase3, 0, 10);
                            ActionHelper.PublishOrUpdateFlag(FlagInfoHelper.Get(DeviceObject).VoltageSwellsProbPhase3, 0, 0);
                        }

                        #endregion
                    }

                    EventPublisher.Publish(this, StateInfo.Create(20));

                    if (!onlyHarmonics)
                    {
                        #region <Flicker> - 10 min values are derived from 10 consecutive 'short term' flicker severity values Pst - Cl.1: pct:95, lim:1

                        measurementInfo = MeasurementInfoBuilder.Create();
                        measurementInfo.SetFilterSource(_source.Id);
                        measurementInfo.SetFilterHarmonic(0);
                        measurementInfo.SetFilterPhase(Phase.AllUrms);
                        measurementInfo.SetFilterQuantityType(QuantityType.Specific);
                        measurementInfo.SetFilterQuantityMeasured(QuantityMeasured.LtePres);
                        measurementInfo.SetFilterQuantityUnit(QuantityUnit.None);
                        measurementInfo.SetFilterQuantityCharacteristic(QuantityCharacteristic.Pl);
                        measurementInfo.SetFilterValueType(SeriesValueType.Maximum);
                        if (_physicalConnection == SettingPhysicalConnection.SingleVoltagePhaseToNeutral)
                        {
                            measurementInfo.SetFilterPhase(Phase.AllCrms);
                        }
                        _flickerU1 = GetValues(dbContext, measurementInfo);
                        // Flicker compares against the configured percentage and norm for flicker
                        // severity. Its trailing argument is 2 where the voltage sections pass 10.
                        FlagHelper.CheckInterval(this, _flickerU1, EN50160Info.GetPercentageFlickerSeverity(SettingsHelper.GetSetting(DeviceObject)), EN50160Info.GetNormFlickerSeverity(SettingsHelper.GetSetting(DeviceObject)), 90, 10, 0, out voltageIntProb, out voltageDipProb, out voltageSwellProb, 2, StateFlags.CarryOverBroken);
                        ActionHelper.PublishOrUpdateFlag(FlagInfoHelper.Get(DeviceObject).FlickerSeverityProbPhase1, 0, voltageIntProb);
                        ActionHelper.PublishOrUpdateFlag(FlagInfoHelper.Get(DeviceObject).FlickerSeverityPhase1, 0, voltageDipProb);
                        ActionHelper.PublishOrUpdateFlag(FlagInfoHelper.Get(DeviceObject).FlickerSeverityUnacceptablePhase1, 0, voltageSwellProb);
                        if (voltageDipProb + voltageSwellProb > 5)
                        {
                            SetCarryOverFlag(DeviceObject, false);
                        }

                        if (_physicalConnection != SettingPhysicalConnection.SingleVoltageDelta)
                        {
                            measurementInfo.SetFilterPhase(_physicalConnection == SettingPhysicalConnection.SingleVoltagePhaseToNeutral ? Phase.BurmsCrms : Phase.BrmsArms);
                            _flickerU2 = GetValues(dbContext, measurementInfo);
                            FlagHelper.CheckInterval(this, _flickerU2, EN50160Info.GetPercentageFlickerSeverity(SettingsHelper.GetSetting(DeviceObject)), EN50160Info.GetNormFlickerSeverity(SettingsHelper.GetSetting(DeviceObject)), 90, 10, 0, out voltageIntProb, out voltageDipProb, out voltageSwellProb, 2, StateFlags.CarryOverBroken);
                            ActionHelper.PublishOrUpdateFlag(FlagInfoHelper.Get(DeviceObject).FlickerSeverityProbPhase2, 0, voltageIntProb);
                            ActionHelper.PublishOrUpdateFlag(FlagInfoHelper.Get(DeviceObject).FlickerSeverityPhase2, 0, voltageDipProb);
                            ActionHelper.PublishOrUpdateFlag(FlagInfoHelper.Get(DeviceObject).FlickerSeverityUnacceptablePhase2, 0, voltageSwellProb);
                            if (voltageDipProb + voltageSwellProb > 5)
                            {
                                SetCarryOverFlag(DeviceObject, false);
                            }
                            if (_physicalConnection != SettingPhysicalConnection.SingleVoltagePhaseToPhase)
                            {
                                measurementInfo.SetFilterPhase(_physicalConnection == SettingPhysicalConnection.SingleVoltagePhaseToNeutral ? Phase.CrmsArmsBrms : Phase.CrmsArms);
                                _flickerU3 = GetValues(dbContext, measurementInfo);
                                FlagHelper.CheckInterval(this, _flickerU3, EN50160Info.GetPercentageFlickerSeverity(SettingsHelper.GetSetting(DeviceObject)), EN50160Info.GetNormFlickerSeverity(SettingsHelper.GetSetting(DeviceObject)), 90, 10, 0, out voltageIntProb, out voltageDipProb, out voltageSwellProb, 2, StateFlags.CarryOverBroken);
                                ActionHelper.PublishOrUpdateFlag(FlagInfoHelper.Get(DeviceObject).FlickerSeverityProbPhase3, 0, voltageIntProb);
                                ActionHelper.PublishOrUpdateFlag(FlagInfoHelper.Get(DeviceObject).FlickerSeverityPhase3, 0, voltageDipProb);
                                ActionHelper.PublishOrUpdateFlag(FlagInfoHelper.Get(DeviceObject).FlickerSeverityUnacceptablePhase3, 0, voltageSwellProb);
                                if (voltageDipProb + voltageSwellProb > 5)
                                {
                                    SetCarryOverFlag(DeviceObject, false);
                                }
                            }
                            else
                            {
                                ActionHelper.PublishOrUpdateFlag(FlagInfoHelper.Get(DeviceObject).FlickerSeverityProbPhase3, 0, 90);
                                ActionHelper.PublishOrUpdateFlag(FlagInfoHelper.Get(DeviceObject).FlickerSeverityPhase3, 0, 10);
                                ActionHelper.PublishOrUpdateFlag(FlagInfoHelper.Get(DeviceObject).FlickerSeverityUnacceptablePhase3, 0, 0);
                            }
                        }
                        else
                        {
                            ActionHelper.PublishOrUpdateFlag(FlagInfoHelper.Get(DeviceObject).FlickerSeverityProbPhase2, 0, 90);
                            ActionHelper.PublishOrUpdateFlag(FlagInfoHelper.Get(DeviceObject).FlickerSeverityPhase2, 0, 10);
                            ActionHelper.PublishOrUpdateFlag(FlagInfoHelper.Get(DeviceObject).FlickerSeverityUnacceptablePhase2, 0, 0);
                            ActionHelper.PublishOrUpdateFlag(FlagInfoHelper.Get(DeviceObject).FlickerSeverityProbPhase3, 0, 90);
                            ActionHelper.PublishOrUpdateFlag(FlagInfoHelper.Get(DeviceObject).FlickerSeverityPhase3, 0, 10);
                            ActionHelper.PublishOrUpdateFlag(FlagInfoHelper.Get(DeviceObject).FlickerSeverityUnacceptablePhase3, 0, 0);
                        }

                        #endregion
                    }

                    EventPublisher.Publish(this, StateInfo.Create(30));
                    if (!onlyHarmonics)
                    {
                        #region <Voltage unbalance> - 10 min intervals - Cl.1: 95pct <= 2%

                        measurementInfo = MeasurementInfoBuilder.Create();
                        measurementInfo.SetFilterSource(_source.Id);
                        measurementInfo.SetFilterHarmonic(0);
                        measurementInfo.SetFilterPhase(Phase.MfundPos);
                        measurementInfo.SetFilterQuantityType(QuantityType.Specific);
                        measurementInfo.SetFilterQuantityMeasured(QuantityMeasured.None);
                        measurementInfo.SetFilterQuantityUnit(QuantityUnit.Percent);
                        measurementInfo.SetFilterQuantityCharacteristic(QuantityCharacteristic.Unom);
                        measurementInfo.SetFilterValueType(SeriesValueType.Maximum);
                        _voltageUnbalance = GetValues(dbContext, measurementInfo);
                        // Unbalance is checked on a single phase-less series (MfundPos) with the
                        // 99/1/0 split, like power frequency, rather than per phase.
                        FlagHelper.CheckInterval(this, _voltageUnbalance, EN50160Info.GetPercentageVoltageUnbalance(SettingsHelper.GetSetting(DeviceObject)), EN50160Info.GetNormVoltageUnbalance(SettingsHelper.GetSetting(DeviceObject)), 99, 1, 0, out voltageIntProb, out voltageDipProb, out voltageSwellProb, 10, StateFlags.CarryOverBroken);
                        ActionHelper.PublishOrUpdateFlag(FlagInfoHelper.Get(DeviceObject).VoltageUnbalanceProb, 0, voltageIntProb);
                        ActionHelper.PublishOrUpdateFlag(FlagInfoHelper.Get(DeviceObject).VoltageUnbalance, 0, voltageDipProb);
                        ActionHelper.PublishOrUpdateFlag(FlagInfoHelper.Get(DeviceObject).VoltageUnbalanceUnacceptable, 0, voltageSwellProb);
                        if (voltageDipProb + voltageSwellProb > 5)
                        {
                            SetCarryOverFlag(DeviceObject, false);
                        }
                        #endregion

                    }

                    EventPublisher.Publish(this, StateInfo.Create(40));
                    if (!onlyHarmonics)
                    {
                        #region <THD u> 1,5s angled at 3s intervals

                        measurementInfo = MeasurementInfoBuilder.Create();
                        measurementInfo.SetFilterSource(_source.Id);
                        measurementInfo.SetFilterHarmonic(0);
                        measurementInfo.SetFilterPhase(Phase.AllUrms);
                        measurementInfo.SetFilterQuantityType(QuantityType.Specific);
                        measurementInfo.SetFilterQuantityMeasured(QuantityMeasured.LtePres);
                        measurementInfo.SetFilterQuantityUnit(QuantityUnit.Percent);
                        measurementInfo.SetFilterQuantityCharacteristic(QuantityCharacteristic.UTHD);
                        measurementInfo.SetFilterValueType(SeriesValueType.Maximum);
                        if (_physicalConnection == SettingPhysicalConnection.SingleVoltagePhaseToNeutral)
                        {
                            measurementInfo.SetFilterPhase(Phase.AllCrms);
                        }
                        thdVoltagePhase1 = GetValues(dbContext, measurementInfo);
                        FlagHelper.CheckInterval(this, thdVoltagePhase1, EN50160Info.GetPercentageTHDU(SettingsHelper.GetSetting(DeviceObject)), EN50160Info.GetNormTHDU(SettingsHelper.GetSetting(DeviceObject)), 90, 10, 0, out voltageIntProb, out voltageDipProb, out voltageSwellProb, 10, StateFlags.CarryOverBroken);
                        ActionHelper.PublishOrUpdateFlag(FlagInfoHelper.Get(DeviceObject).ThdUProbPhase1, 0, voltageIntProb);
                        ActionHelper.PublishOrUpdateFlag(FlagInfoHelper.Get(DeviceObject).ThdUPhase1, 0, voltageDipProb);
                        ActionHelper.PublishOrUpdateFlag(FlagInfoHelper.Get(DeviceObject).ThdUUnacceptablePhase1, 0, voltageSwellProb);
                        if (voltageDipProb + voltageSwellProb > 5)
                        {
                            SetCarryOverFlag(DeviceObject, false);
                        }

                        if (_physicalConnection != SettingPhysicalConnection.SingleVoltageDelta)
                        {
                            measurementInfo.SetFilterPhase(_physicalConnection == SettingPhysicalConnection.SingleVoltagePhaseToNeutral ? Phase.BurmsCrms : Phase.BrmsArms);
                            thdVoltagePhase2 = GetValues(dbContext, measurementInfo);
                            FlagHelper.CheckInterval(this, thdVoltagePhase2, EN50160Info.GetPercentageTHDU(SettingsHelper.GetSetting(DeviceObject)), EN50160Info.GetNormTHDU(SettingsHelper.GetSetting(DeviceObject)), 90, 10, 0, out voltageIntProb, out voltageDipProb, out voltageSwellProb, 10, StateFlags.CarryOverBroken);
                            ActionHelper.PublishOrUpdateFlag(FlagInfoHelper.Get(DeviceObject).ThdUProbPhase2, 0, voltageIntProb);
                            ActionHelper.PublishOrUpdateFlag(FlagInfoHelper.Get(DeviceObject).ThdUPhase2, 0, voltageDipProb);
                            ActionHelper.PublishOrUpdateFlag(FlagInfoHelper.Get(DeviceObject).ThdUUnacceptablePhase2, 0, voltageSwellProb);
                            if (voltageDipProb + voltageSwellProb > 5)
                            {
                                SetCarryOverFlag(DeviceObject, false);
                            }
                            if (_physicalConnection != SettingPhysicalConnection.SingleVoltagePhaseToPhase)
                            {
                                measurementInfo.SetFilterPhase(_physicalConnection == SettingPhysicalConnection.SingleVoltagePhaseToNeutral ? Phase.CrmsArmsBrms : Phase.CrmsArms);
                                thdVoltagePhase3 = GetValues(dbContext, measurementInfo);
                                FlagHelper.CheckInterval(this, thdVoltagePhase3, EN50160Info.GetPercentageTHDU(SettingsHelper.GetSetting(DeviceObject)), EN50160Info.GetNormTHDU(SettingsHelper.GetSetting(DeviceObject)), 90, 10, 0, out voltageIntProb, out voltageDipProb, out voltageSwellProb, 10, StateFlags.CarryOverBroken);
                                ActionHelper.PublishOrUpdateFlag(FlagInfoHelper.Get(DeviceObject).ThdUProbPhase3, 0, voltageIntProb);
                                ActionHelper.PublishOrUpdateFlag(FlagInfoHelper.Get(DeviceObject).ThdUPhase3, 0, voltageDipProb);
                                ActionHelper.PublishOrUpdateFlag(FlagInfoHelper.Get(DeviceObject).ThdUUnacceptablePhase3, 0, voltageSwellProb);
                                if (voltageDipProb + voltageSwellProb > 5)
                                {
                                    SetCarryOverFlag(DeviceObject, false);
                                }
                            }
                            else
                            {
                                ActionHelper.PublishOrUpdateFlag(FlagInfoHelper.Get(DeviceObject).ThdUProbPhase3, 0, 90);
                                ActionHelper.PublishOrUpdateFlag(FlagInfoHelper.Get(DeviceObject).ThdUPhase3, 0, 10);
                                ActionHelper.PublishOrUpdateFlag(FlagInfoHelper.Get(DeviceObject).ThdUUnacceptablePhase3, 0, 0);
                            }
                        }
                        else
                        {
                            ActionHelper.PublishOrUpdateFlag(FlagInfoHelper.Get(DeviceObject).ThdUProbPhase2, 0, 90);
                            ActionHelper.PublishOrUpdateFlag(FlagInfoHelper.Get(DeviceObject).ThdUPhase2, 0, 10);
                            ActionHelper.PublishOrUpdateFlag(FlagInfoHelper.Get(DeviceObject).ThdUUnacceptablePhase2, 0, 0);
                            ActionHelper.PublishOrUpdateFlag(FlagInfoHelper.Get(DeviceObject).ThdUProbPhase3, 0, 90);
                            ActionHelper.PublishOrUpdateFlag(FlagInfoHelper.Get(DeviceObject).ThdUPhase3, 0, 10);
                            ActionHelper.PublishOrUpdateFlag(FlagInfoHelper.Get(DeviceObject).ThdUUnacceptablePhase3, 0, 0);
                        }

                        #endregion
                    }

                    EventPublisher.Publish(this, StateInfo.Create(60));
                    // phase1 is decided once here and shared by the harmonics and interharmonics
                    // sections for their first-phase filter.
                    Phase phase1 = Phase.AllUrms;
                    if (_physicalConnection == SettingPhysicalConnection.SingleVoltagePhaseToNeutral)
                    {
                        phase1 = Phase.AllCrms;
                    }

                    #region <Harmonics> -  means average for 10 min - Cl.1: pct:95, over interval 1 week, lim is table based

                    measurementInfo = MeasurementInfoBuilder.Create();
                    measurementInfo.SetFilterSource(_source.Id);
                    measurementInfo.SetFilterHarmonic(0);
                    measurementInfo.SetFilterPhase(phase1);
                    measurementInfo.SetFilterQuantityType(QuantityType.Specific);
                    measurementInfo.SetFilterQuantityMeasured(QuantityMeasured.LtePres);
                    measurementInfo.SetFilterQuantityUnit(QuantityUnit.Percent);
                    measurementInfo.SetFilterQuantityCharacteristic(QuantityCharacteristic.Uh_phv);
                    measurementInfo.SetFilterValueType(SeriesValueType.R_m_s);
                    if (_physicalConnection == SettingPhysicalConnection.SingleVoltagePhaseToNeutral)
                    {
                        measurementInfo.SetFilterPhase(Phase.AllCrms);
                    }

                    // avgNotExceed and avgUnacceptable sum the second and third band shares over
                    // every harmonic order that returned data. count holds how many orders that
                    // was.
                    float avgNotExceed = 0, avgUnacceptable = 0;
                    int count = 0;
                    // Harmonic orders 1 to 25 are queried one at a time on the same filter object,
                    // with only the harmonic number changing per pass.
                    for (int i = 1; i <= 25; i++)
                    {
                        measurementInfo.SetFilterHarmonic(i); // set number of harmonic to measure
                        _harmonicsU1 = GetValues(dbContext, measurementInfo);

                        // Orders without readings are skipped before count is raised. They do not
                        // pull the average down. For example, if only orders 1 and 3 return data
                        // with shares 2 and 4, the average is 3, not 6/25.
                        if (_harmonicsU1.Count == 0) { continue; }

                        count++;

                        foreach (var item in _harmonicsU1)
                        {
                            // This converts each reading into percent of nominal voltage and
                            // writes it back into the fetched items. For example, with
                            // _nominalVoltage 230, a reading of 4.6 becomes 4.6 / 2.3 = 2.
                            item.Value = (item.Value / (_nominalVoltage / 100d)); // Get the relative U of the harmonic
                        }

                        // above harmonic 25 the limit is 100 => line inf
                        float lim = i > 25 ? 100 : EN50160Info.CalculateHarmonicFromLimit(SettingsHelper.GetSetting(DeviceObject).NominalVoltage, i);
                        // Unlike the earlier sections, the lower bound is 0 and the upper bound is
                        // the per-order limit. Each order is therefore judged against its own
                        // limit before the results are averaged.
                        FlagHelper.CheckInterval(this, _harmonicsU1, 0, lim, 90, 10, 0, out voltageIntProb, out voltageDipProb, out voltageSwellProb, 10, StateFlags.CarryOverBroken);
                        avgNotExceed += voltageDipProb;
                        avgUnacceptable += voltageSwellProb;
                    }

                    // The published result is the mean of the per-order shares, not a share over
                    // all readings pooled together.
                    avgNotExceed /= count; // calculate average flag values
                    avgUnacceptable /= count;
                    // The first band is derived as 100 minus the other two averages, instead of
                    // averaging the first out value. The three published numbers for a phase
                    // therefore always sum to 100.
                    ActionHelper.PublishOrUpdateFlag(FlagInfoHelper.Get(DeviceObject).VoltageHarmonicNormalProbPhase1, 0, 100 - avgNotExceed - avgUnacceptable);
                    ActionHelper.PublishOrUpdateFlag(FlagInfoHelper.Get(DeviceObject).VoltageHarmonicNormalPhase1, 0, avgNotExceed);
                    ActionHelper.PublishOrUpdateFlag(FlagInfoHelper.Get(DeviceObject).VoltageHarmonicUnacceptablePhase1, 0, avgUnacceptable);
                    // The carry-over test uses the averaged shares, so a single bad order can be
                    // diluted by clean ones.
                    if (avgUnacceptable + avgNotExceed > 5)
                    {
                        SetCarryOverFlag(DeviceObject, false);
                    }

                    if (_physicalConnection != SettingPhysicalConnection.SingleVoltageDelta)
                    {
                        // The harmonic number left on the object from the previous loop does not
                        // matter, because every pass sets it again before querying.
                        measurementInfo.SetFilterPhase(_physicalConnection == SettingPhysicalConnection.SingleVoltagePhaseToNeutral ? Phase.BurmsCrms : Phase.BrmsArms);
                        // The accumulators are reset before each phase. Without this, phase 2
                        // would start from phase 1's sums and count.
                        avgNotExceed = 0;
                        avgUnacceptable = 0;
                        count = 0;
                        for (int i = 1; i <= 25; i++)
                        {
                            measurementInfo.SetFilterHarmonic(i); // set number of harmonic to measure
                            _harmonicsU2 = GetValues(dbContext, measurementInfo);

                            if (_harmonicsU2.Count == 0) { continue; }
							
                            count++;

                            foreach (var item in _harmonicsU2)
                            {
                                item.Value = (item.Value / (_nominalVoltage / 100d)); // Get the relative U of the harmonic
                            }

                            // above harmonic 25 the limit is 100 => line inf
                            float lim = i > 25 ? 100 : EN50160Info.CalculateHarmonicFromLimit(SettingsHelper.GetSetting(DeviceObject).NominalVoltage, i);
                            FlagHelper.CheckInterval(this, _harmonicsU2, 0, lim, 90, 10, 0, out voltageIntProb, out voltageDipProb, out voltageSwellProb, 10, StateFlags.CarryOverBroken);
                            avgNotExceed += voltageDipProb;
                            avgUnacceptable += voltageSwellProb;
                        }

                        avgNotExceed /= count; // calculate average flag values
                        avgUnacceptable /= count;
                        ActionHelper.PublishOrUpdateFlag(FlagInfoHelper.Get(DeviceObject).VoltageHarmonicNormalProbPhase2, 0, 100 - avgNotExceed - avgUnacceptable);
                        ActionHelper.PublishOrUpdateFlag(FlagInfoHelper.Get(DeviceObject).VoltageHarmonicNormalPhase2, 0, avgNotExceed);
                        ActionHelper.PublishOrUpdateFlag(FlagInfoHelper.Get(DeviceObject).VoltageHarmonicUnacceptablePhase2, 0, avgUnacceptable);
                        if (avgUnacceptable + avgNotExceed > 5)
                        {
                            SetCarryOverFlag(DeviceObject, false);
                        }
                        if (_physicalConnection != SettingPhysicalConnection.SingleVoltagePhaseToPhase)
                        {
                            measurementInfo.SetFilterPhase(_physicalConnection == SettingPhysicalConnection.SingleVoltagePhaseToNeutral ? Phase.CrmsArmsBrms : Phase.CrmsArms);
                            avgNotExceed = 0;
                            avgUnacceptable = 0;
                            count = 0;
                            for (int i = 1; i <= 25; i++)
                            {
                                measurementInfo.SetFilterHarmonic(i); // set number of harmonic to measure
                                _harmonicsU3 = GetValues(dbContext, measurementInfo);

                                if (_harmonicsU3.Count == 0) { continue; }
								
                                count++;

                                foreach (var item in _harmonicsU3)
                                {
                                    item.Value = (item.Value / (_nominalVoltage / 100d)); // Get the relative U of the harmonic
                                }

                                // above harmonic 25 the limit is 100 => line inf
                                float lim = i > 25 ? 100 : EN50160Info.CalculateHarmonicFromLimit(SettingsHelper.GetSetting(DeviceObject).NominalVoltage, i);
                                FlagHelper.CheckInterval(this, _harmonicsU3, 0, lim, 90, 10, 0, out voltageIntProb, out voltageDipProb, out voltageSwellProb, 10, StateFlags.CarryOverBroken);
                                avgNotExceed += voltageDipProb;
                                avgUnacceptable += voltageSwellProb;
                            }

                            avgNotExceed /= count; // calculate average flag values
                            avgUnacceptable /= count;
                            ActionHelper.PublishOrUpdateFlag(FlagInfoHelper.Get(DeviceObject).VoltageHarmonicNormalProbPhase3, 0, 100 - avgNotExceed - avgUnacceptable);
                            ActionHelper.PublishOrUpdateFlag(FlagInfoHelper.Get(DeviceObject).VoltageHarmonicNormalPhase3, 0, avgNotExceed);
                            ActionHelper.PublishOrUpdateFlag(FlagInfoHelper.Get(DeviceObject).VoltageHarmonicUnacceptablePhase3, 0, avgUnacceptable);
                            if (avgUnacceptable + avgNotExceed > 5)
                            {
                                SetCarryOverFlag(DeviceObject, false);
                            }
                        }
                        else
                        {
                            ActionHelper.PublishOrUpdateFlag(FlagInfoHelper.Get(DeviceObject).VoltageHarmonicNormalProbPhase3, 0, 90);
                            ActionHelper.PublishOrUpdateFlag(FlagInfoHelper.Get(DeviceObject).VoltageHarmonicNormalPhase3, 0, 10);
                            ActionHelper.PublishOrUpdateFlag(FlagInfoHelper.Get(DeviceObject).VoltageHarmonicUnacceptablePhase3, 0, 0);
                        }
                    }
                    else
                    {
                        ActionHelper.PublishOrUpdateFlag(FlagInfoHelper.Get(DeviceObject).VoltageHarmonicNormalProbPhase2, 0, 90);
                        ActionHelper.PublishOrUpdateFlag(FlagInfoHelper.Get(DeviceObject).VoltageHarmonicNormalPhase2, 0, 10);
                        ActionHelper.PublishOrUpdateFlag(FlagInfoHelper.Get(DeviceObject).VoltageHarmonicUnacceptablePhase2, 0, 0);
                        ActionHelper.PublishOrUpdateFlag(FlagInfoHelper.Get(DeviceObject).VoltageHarmonicNormalProbPhase3, 0, 90);
                        ActionHelper.PublishOrUpdateFlag(FlagInfoHelper.Get(DeviceObject).VoltageHarmonicNormalPhase3, 0, 10);
                        ActionHelper.PublishOrUpdateFlag(FlagInfoHelper.Get(DeviceObject).VoltageHarmonicUnacceptablePhase3, 0, 0);
                    }

                    #endregion

                    EventPublisher.Publish(this, StateInfo.Create(80));

                    #region <Interharmonics> - means average for 10 min - Cl.1: pct:95, over interval 1 week, lim is table based

                    measurementInfo = MeasurementInfoBuilder.Create();
                    measurementInfo.SetFilterSource(_source.Id);
                    measurementInfo.SetFilterHarmonic(0);
                    measurementInfo.SetFilterPhase(phase1);
                    measurementInfo.SetFilterQuantityType(QuantityType.Specific);
                    measurementInfo.SetFilterQuantityMeasured(QuantityMeasured.LtePres);
                    measurementInfo.SetFilterQuantityUnit(QuantityUnit.Percent);
                    measurementInfo.SetFilterQuantityCharacteristic(QuantityCharacteristic.Ui_phv);
                    measurementInfo.SetFilterValueType(SeriesValueType.R_m_s);
                    if (_physicalConnection == SettingPhysicalConnection.SingleVoltagePhaseToNeutral)
                    {
                        measurementInfo.SetFilterPhase(Phase.AllCrms);
                    }

                    avgNotExceed = 0;
                    avgUnacceptable = 0;
                    count = 0;
                    // Interharmonics start at order 0, where harmonics start at 1, so up to 26
                    // orders take part in the average.
                    for (int i = 0; i <= 25; i++)
                    {
                        measurementInfo.SetFilterHarmonic(i); // set number of harmonic to measure
                        // These values are compared as fetched. There is no rescaling by nominal
                        // voltage here, unlike the harmonics section.
                        _interharmonicsU1 = GetValues(dbContext, measurementInfo);

                        if (_interharmonicsU1.Count == 0) { continue; }
						
                        count++;

                        // The limit is looked up from the configured frequency plan for
                        // interharmonics, where harmonics use the nominal voltage setting.
                        float lim = i > 25 ? 100 : EN50160Info.CalculateHarmonicFromLimit(SettingsHelper.GetSetting(DeviceObject).FrequencyPlan, i);
                        FlagHelper.CheckInterval(this, _interharmonicsU1, 0, lim, 90, 10, 0, out voltageIntProb, out voltageDipProb, out voltageSwellProb, 10, StateFlags.CarryOverBroken);
                        avgNotExceed += voltageDipProb;
                        avgUnacceptable += voltageSwellProb;
                    }

                    // As with harmonics, the average only covers orders that returned data.
                    avgNotExceed /= count; // calculate average flag values
                    avgUnacceptable /= count;
                    ActionHelper.PublishOrUpdateFlag(FlagInfoHelper.Get(DeviceObject).VoltageInterharmonicNormalProbPhase1, 0, 100 - avgNotExceed - avgUnacceptable);
                    ActionHelper.PublishOrUpdateFlag(FlagInfoHelper.Get(DeviceObject).VoltageInterharmonicNormalPhase1, 0, avgNotExceed);
                    ActionHelper.PublishOrUpdateFlag(FlagInfoHelper.Get(DeviceObject).VoltageInterharmonicUnacceptablePhase1, 0, avgUnacceptable);
                    if (avgUnacceptable + avgNotExceed > 5)
                    {
                        SetCarryOverFlag(DeviceObject, false);
                    }

                    if (_physicalConnection != SettingPhysicalConnection.SingleVoltageDelta)
                    {
                        measurementInfo.SetFilterPhase(_physicalConnection == SettingPhysicalConnection.SingleVoltagePhaseToNeutral ? Phase.BurmsCrms : Phase.BrmsArms);
                        avgNotExceed = 0;
                        avgUnacceptable = 0;
                        count = 0;
                        for (int i = 0; i <= 25; i++)
                        {
                            measurementInfo.SetFilterHarmonic(i); // set number of harmonic to measure
                            _interharmonicsU2 = GetValues(dbContext, measurementInfo);

                            if (_interharmonicsU2.Count == 0) { continue; }
							
                            count++;

                            float lim = i > 25 ? 100 : EN50160Info.CalculateHarmonicFromLimit(SettingsHelper.GetSetting(DeviceObject).FrequencyPlan, i);
                            FlagHelper.CheckInterval(this, _interharmonicsU2, 0, lim, 90, 10, 0, out voltageIntProb, out voltageDipProb, out voltageSwellProb, 10, StateFlags.CarryOverBroken);
                            avgNotExceed += voltageDipProb;
                            avgUnacceptable += voltageSwellProb;
                        }

                        avgNotExceed /= count; // calculate average flag values
                        avgUnacceptable /= count;
                        ActionHelper.PublishOrUpdateFlag(FlagInfoHelper.Get(DeviceObject).VoltageInterharmonicNormalProbPhase2, 0, 100 - avgNotExceed - avgUnacceptable);
                        ActionHelper.PublishOrUpdateFlag(FlagInfoHelper.Get(DeviceObject).VoltageInterharmonicNormalPhase2, 0, avgNotExceed);
                        ActionHelper.PublishOrUpdateFlag(FlagInfoHelper.Get(DeviceObject).VoltageInterharmonicUnacceptablePhase2, 0, avgUnacceptable);
                        if (avgUnacceptable + avgNotExceed > 5)
                        {
                            SetCarryOverFlag(DeviceObject, false);
                        }
                        if (_physicalConnection != SettingPhysicalConnection.SingleVoltagePhaseToPhase)
                        {
                            measurementInfo.SetFilterPhase(_physicalConnection == SettingPhysicalConnection.SingleVoltagePhaseToNeutral ? Phase.CrmsArmsBrms : Phase.CrmsArms);
                            avgNotExceed = 0;
                            avgUnacceptable = 0;
                            count = 0;
                            for (int i = 0; i <= 25; i++)
                            {
                                measurementInfo.SetFilterHarmonic(i); // set number of harmonic to measure
                                _interharmonicsU3 = GetValues(dbContext, measurementInfo);

                                if (_interharmonicsU3.Count == 0) { continue; }
								
                                count++;

                                float lim = i > 25 ? 100 : EN50160Info.CalculateHarmonicFromLimit(SettingsHelper.GetSetting(DeviceObject).FrequencyPlan, i);
                                FlagHelper.CheckInterval(this, _interharmonicsU3, 0, lim, 90, 10, 0, out voltageIntProb, out voltageDipProb, out voltageSwellProb, 10, StateFlags.CarryOverBroken);
                                avgNotExceed += voltageDipProb;
                                avgUnacceptable += voltageSwellProb;
                            }

                            avgNotExceed /= count; // calculate average flag values
                            avgUnacceptable /= count;
                            ActionHelper.PublishOrUpdateFlag(FlagInfoHelper.Get(DeviceObject).VoltageInterharmonicNormalProbPhase3, 0, 100 - avgNotExceed - avgUnacceptable);
                            ActionHelper.PublishOrUpdateFlag(FlagInfoHelper.Get(DeviceObject).VoltageInterharmonicNormalPhase3, 0, avgNotExceed);
                            ActionHelper.PublishOrUpdateFlag(FlagInfoHelper.Get(DeviceObject).VoltageInterharmonicUnacceptablePhase3, 0, avgUnacceptable);
                            if (avgUnacceptable + avgNotExceed > 5)
                            {
                                SetCarryOverFlag(DeviceObject, false);
                            }
                        }
                        else
                        {
                            ActionHelper.PublishOrUpdateFlag(FlagInfoHelper.Get(DeviceObject).VoltageInterharmonicNormalProbPhase3, 0, 90);
                            ActionHelper.PublishOrUpdateFlag(FlagInfoHelper.Get(DeviceObject).VoltageInterharmonicNormalPhase3, 0, 10);
                            ActionHelper.PublishOrUpdateFlag(FlagInfoHelper.Get(DeviceObject).VoltageInterharmonicUnacceptablePhase3, 0, 0);
                        }
                    }
                    else
                    {
                        ActionHelper.PublishOrUpdateFlag(FlagInfoHelper.Get(DeviceObject).VoltageInterharmonicNormalProbPhase2, 0, 90);
                        ActionHelper.PublishOrUpdateFlag(FlagInfoHelper.Get(DeviceObject).VoltageInterharmonicNormalPhase2, 0, 10);
                        ActionHelper.PublishOrUpdateFlag(FlagInfoHelper.Get(DeviceObject).VoltageInterharmonicUnacceptablePhase2, 0, 0);
                        ActionHelper.PublishOrUpdateFlag(FlagInfoHelper.Get(DeviceObject).VoltageInterharmonicNormalProbPhase3, 0, 90);
                        ActionHelper.PublishOrUpdateFlag(FlagInfoHelper.Get(DeviceObject).VoltageInterharmonicNormalPhase3, 0, 10);
                        ActionHelper.PublishOrUpdateFlag(FlagInfoHelper.Get(DeviceObject).VoltageInterharmonicUnacceptablePhase3, 0, 0);
                    }

                    #endregion

                    // Reaching 100 and returning true means every section finished. Any exception
                    // before this point skips the remaining sections and the final progress step.
                    EventPublisher.Publish(this, StateInfo.Create(100));
                }
                return true;
            }
            catch (Exception ex)
            {
                // Errors go to the event aggregator when one is set. Otherwise they are collected
                // as text in _errorBuilder. In both cases the method returns false instead of
                // rethrowing.
                if (eventAggregator != null)
                {
                    EventPublisher.PublishError(eventAggregator, SystemEvents.MenuItemErrorOccured, ex);
                }
                else
                {
                    _errorBuilder.AppendLine(SystemEvents.MenuItemErrorOccured + ": " + ex.Message);
                }
            }
            // Flags published before the failure stay as they were written, so a false result can
            // leave some sections updated and others not.
            return false;
        }
    }
}
