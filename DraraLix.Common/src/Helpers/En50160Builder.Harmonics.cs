/*
 * Fills the harmonics section of the report model and adds one distribution table per measured
 * channel, reading every value through GetHarmonicData on a single database context that is opened
 * at the start and disposed at the end. Channel 1 is always processed; channel 2 is added unless
 * the connection is single phase, and channel 3 is added when channel 2 was and the connection is
 * not split single phase. For each channel the method first derives a reduction from the first
 * scale setting, then reads odd and even orders, adding orders 26 to 50 only when IsLaterThan2015
 * accepts the end date. It then turns the shared mean and max lists into table points and replaces
 * those lists with empty ones before the next channel. Progress is reported at 0, 33, 66 and 100,
 * and any exception is routed to the event aggregator or the error builder, making the method
 * return false.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Linq;
using DraraLix.Common.Classes;
using DraraLix.DataLayer.EfClasses;
using DraraLix.DataLayer.Helpers;
using System.Windows;

namespace DraraLix.Common.Helpers
{
    public partial class En50160Builder
    {
        /// <summary>
        /// Returns true once every applicable channel has been written to Model.Harmonics and its
        /// table added to DataTables; returns false after any exception, which is reported rather
        /// than rethrown, so callers must check the result instead of catching.
        /// </summary>
        private bool BuildHarmonics()
        {
            // The outer try wraps everything, including the context constructor and the progress
            // events, so no exception escapes to the caller.
            try
            {
                // Announces the start as 0 percent before any database work, so a listener sees
                // the step begin even if the first query is slow or fails.
                OnTaskProgressChanged(new ProgressChangedEventArgs(0, null));
                // One context serves every GetHarmonicData call in this method and is owned here;
                // it is disposed in the finally block below and is not kept beyond this call.
                var entities = new DraraLixDbContext();

                // The inner try/finally exists only to dispose the context; an exception from any
                // read still passes through it to the outer catch after disposal.
                try
                {
                    // The first ScalesL1 entry becomes a fraction removed from 1: a value of 90
                    // gives (100 - 90) / 100 = 0.1, and 100 gives 0. A missing settings object, a
                    // null or empty list, or a NaN entry all fall back to a reduction of 0.
                    if (Model != null && Model.Settings != null && Model.Settings.ScalesL1 != null
                        && Model.Settings.ScalesL1.Count > 0
                        && !float.IsNaN(Model.Settings.ScalesL1[0]))
                        Model.Harmonics.Channel1Data.Reduction = (100 - Model.Settings.ScalesL1[0]) / 100;
                    else
                        Model.Harmonics.Channel1Data.Reduction = 0;

                    // Channel 1 reads phase AN by default and AB for the delta three-voltage
                    // three-current connection; every other connection type, single phase
                    // included, uses AN.
                    var phase = Phase.AN;
                    if (_physicalConnection == SettingPhysicalConnection.DeltaThreeVoltagesThreeCurrents)

                        phase = Phase.AB;
                    // Each call passes the shared context, the harmonic order, the HRMS
                    // characteristic, the channel's phase, a per-order constant and the factor 1 -
                    // Reduction. With a reduction of 0.1 the factor is 0.9; with the fallback
                    // reduction of 0 it is 1.
                    Model.Harmonics.Channel1Data.OddHarminics.Harmonic1 = GetHarmonicData(entities,1, QuantityCharacteristic.HRMS, phase, 5, 1 - Model.Harmonics.Channel1Data.Reduction);
                    Model.Harmonics.Channel1Data.OddHarminics.Harmonic3 = GetHarmonicData(entities,3, QuantityCharacteristic.HRMS, phase, 5, 1 - Model.Harmonics.Channel1Data.Reduction);
                    Model.Harmonics.Channel1Data.OddHarminics.Harmonic5 = GetHarmonicData(entities,5, QuantityCharacteristic.HRMS, phase, 6, 1 - Model.Harmonics.Channel1Data.Reduction);
                    Model.Harmonics.Channel1Data.OddHarminics.Harmonic7 = GetHarmonicData(entities,7, QuantityCharacteristic.HRMS, phase, 5, 1 - Model.Harmonics.Channel1Data.Reduction);
                    // The fifth argument differs from order to order, while the phase and the
                    // factor stay the same for every call on this channel.
                    Model.Harmonics.Channel1Data.OddHarminics.Harmonic9 = GetHarmonicData(entities,9, QuantityCharacteristic.HRMS, phase, 1.5, 1 - Model.Harmonics.Channel1Data.Reduction);

                    // These orders are read regardless of the end date, so Harmonic1 to Harmonic25
                    // are set for channel 1 on every run that reaches this point.
                    Model.Harmonics.Channel1Data.OddHarminics.Harmonic11 = GetHarmonicData(entities,11, QuantityCharacteristic.HRMS, phase, 3.5, 1 - Model.Harmonics.Channel1Data.Reduction);
                    Model.Harmonics.Channel1Data.OddHarminics.Harmonic13 = GetHarmonicData(entities,13, QuantityCharacteristic.HRMS, phase, 3, 1 - Model.Harmonics.Channel1Data.Reduction);
                    Model.Harmonics.Channel1Data.OddHarminics.Harmonic15 = GetHarmonicData(entities,15, QuantityCharacteristic.HRMS, phase, 0.5, 1 - Model.Harmonics.Channel1Data.Reduction);
                    Model.Harmonics.Channel1Data.OddHarminics.Harmonic17 = GetHarmonicData(entities,17, QuantityCharacteristic.HRMS, phase, 2, 1 - Model.Harmonics.Channel1Data.Reduction);
                    Model.Harmonics.Channel1Data.OddHarminics.Harmonic19 = GetHarmonicData(entities,19, QuantityCharacteristic.HRMS, phase, 0.5, 1 - Model.Harmonics.Channel1Data.Reduction);

                    Model.Harmonics.Channel1Data.OddHarminics.Harmonic21 = GetHarmonicData(entities,21, QuantityCharacteristic.HRMS, phase, 0.5, 1 - Model.Harmonics.Channel1Data.Reduction);
                    Model.Harmonics.Channel1Data.OddHarminics.Harmonic23 = GetHarmonicData(entities,23, QuantityCharacteristic.HRMS, phase, 1.5, 1 - Model.Harmonics.Channel1Data.Reduction);
                    // Order 25 is the last odd order read unconditionally; the next block only
                    // adds to the odd set and never replaces these values.
                    Model.Harmonics.Channel1Data.OddHarminics.Harmonic25 = GetHarmonicData(entities,25, QuantityCharacteristic.HRMS, phase, 1.5, 1 - Model.Harmonics.Channel1Data.Reduction);

                    //2015+
                    if (IsLaterThan2015(_endDate))
                    {
                        // Odd orders 27 to 49 are read only when IsLaterThan2015 accepts _endDate;
                        // otherwise this method leaves those properties as they were.
                        Model.Harmonics.Channel1Data.OddHarminics.Harmonic27 = GetHarmonicData(entities,27, QuantityCharacteristic.HRMS, phase, 5, 1 - Model.Harmonics.Channel1Data.Reduction);
                        Model.Harmonics.Channel1Data.OddHarminics.Harmonic29 = GetHarmonicData(entities,29, QuantityCharacteristic.HRMS, phase, 6, 1 - Model.Harmonics.Channel1Data.Reduction);
                        Model.Harmonics.Channel1Data.OddHarminics.Harmonic31 = GetHarmonicData(entities,31, QuantityCharacteristic.HRMS, phase, 5, 1 - Model.Harmonics.Channel1Data.Reduction);
                        Model.Harmonics.Channel1Data.OddHarminics.Harmonic33 = GetHarmonicData(entities,33, QuantityCharacteristic.HRMS, phase, 1.5, 1 - Model.Harmonics.Channel1Data.Reduction);
                        Model.Harmonics.Channel1Data.OddHarminics.Harmonic35 = GetHarmonicData(entities,35, QuantityCharacteristic.HRMS, phase, 3.5, 1 - Model.Harmonics.Channel1Data.Reduction);

                        Model.Harmonics.Channel1Data.OddHarminics.Harmonic37 = GetHarmonicData(entities,37, QuantityCharacteristic.HRMS, phase, 3, 1 - Model.Harmonics.Channel1Data.Reduction);
                        Model.Harmonics.Channel1Data.OddHarminics.Harmonic39 = GetHarmonicData(entities,39, QuantityCharacteristic.HRMS, phase, 0.5, 1 - Model.Harmonics.Channel1Data.Reduction);
                        Model.Harmonics.Channel1Data.OddHarminics.Harmonic41 = GetHarmonicData(entities,41, QuantityCharacteristic.HRMS, phase, 2, 1 - Model.Harmonics.Channel1Data.Reduction);
                        Model.Harmonics.Channel1Data.OddHarminics.Harmonic43 = GetHarmonicData(entities,43, QuantityCharacteristic.HRMS, phase, 0.5, 1 - Model.Harmonics.Channel1Data.Reduction);
                        Model.Harmonics.Channel1Data.OddHarminics.Harmonic45 = GetHarmonicData(entities,45, QuantityCharacteristic.HRMS, phase, 0.5, 1 - Model.Harmonics.Channel1Data.Reduction);
                        Model.Harmonics.Channel1Data.OddHarminics.Harmonic47 = GetHarmonicData(entities,47, QuantityCharacteristic.HRMS, phase, 1.5, 1 - Model.Harmonics.Channel1Data.Reduction);
                        Model.Harmonics.Channel1Data.OddHarminics.Harmonic49 = GetHarmonicData(entities,49, QuantityCharacteristic.HRMS, phase, 1.5, 1 - Model.Harmonics.Channel1Data.Reduction);

                    }

                    // Even orders 2 to 24 are read unconditionally, after the odd orders; the
                    // calls for one channel run in this order, odd before even, against the same
                    // context.
                    Model.Harmonics.Channel1Data.EvenHarmonics.Harmonic2 = GetHarmonicData(entities,2, QuantityCharacteristic.HRMS, phase, 2, 1 - Model.Harmonics.Channel1Data.Reduction);
                    Model.Harmonics.Channel1Data.EvenHarmonics.Harmonic4 = GetHarmonicData(entities,4, QuantityCharacteristic.HRMS, phase, 1, 1 - Model.Harmonics.Channel1Data.Reduction);
                    // The constant is written as .5 here and 0.5 elsewhere; both are the same
                    // double value.
                    Model.Harmonics.Channel1Data.EvenHarmonics.Harmonic6 = GetHarmonicData(entities,6, QuantityCharacteristic.HRMS, phase, .5, 1 - Model.Harmonics.Channel1Data.Reduction);
                    Model.Harmonics.Channel1Data.EvenHarmonics.Harmonic8 = GetHarmonicData(entities,8, QuantityCharacteristic.HRMS, phase, .5, 1 - Model.Harmonics.Channel1Data.Reduction);

                    Model.Harmonics.Channel1Data.EvenHarmonics.Harmonic10 = GetHarmonicData(entities,10, QuantityCharacteristic.HRMS, phase, 0.5, 1 - Model.Harmonics.Channel1Data.Reduction);
                    Model.Harmonics.Channel1Data.EvenHarmonics.Harmonic12 = GetHarmonicData(entities,12, QuantityCharacteristic.HRMS, phase, 0.5, 1 - Model.Harmonics.Channel1Data.Reduction);
                    Model.Harmonics.Channel1Data.EvenHarmonics.Harmonic14 = GetHarmonicData(entities,14, QuantityCharacteristic.HRMS, phase, 0.5, 1 - Model.Harmonics.Channel1Data.Reduction);
                    Model.Harmonics.Channel1Data.EvenHarmonics.Harmonic16 = GetHarmonicData(entities,16, QuantityCharacteristic.HRMS, phase, 0.5, 1 - Model.Harmonics.Channel1Data.Reduction);
                    Model.Harmonics.Channel1Data.EvenHarmonics.Harmonic18 = GetHarmonicData(entities,18, QuantityCharacteristic.HRMS, phase, 0.5, 1 - Model.Harmonics.Channel1Data.Reduction);
                    Model.Harmonics.Channel1Data.EvenHarmonics.Harmonic20 = GetHarmonicData(entities,20, QuantityCharacteristic.HRMS, phase, 0.5, 1 - Model.Harmonics.Channel1Data.Reduction);
                    Model.Harmonics.Channel1Data.EvenHarmonics.Harmonic22 = GetHarmonicData(entities,22, QuantityCharacteristic.HRMS, phase, 0.5, 1 - Model.Harmonics.Channel1Data.Reduction);
                    // Order 24 closes the even set that every end date receives; the conditional
                    // block that follows extends it up to order 50.
                    Model.Harmonics.Channel1Data.EvenHarmonics.Harmonic24 = GetHarmonicData(entities,24, QuantityCharacteristic.HRMS, phase, 0.5, 1 - Model.Harmonics.Channel1Data.Reduction);

                    //2015+
                    if (IsLaterThan2015(_endDate))
                    {
                        // Even orders 26 to 50 are gated by the same end-date check as the
                        // extended odd orders, so both extended ranges are read or skipped
                        // together.
                        Model.Harmonics.Channel1Data.EvenHarmonics.Harmonic26 = GetHarmonicData(entities,26, QuantityCharacteristic.HRMS, phase, 2, 1 - Model.Harmonics.Channel1Data.Reduction);
                        Model.Harmonics.Channel1Data.EvenHarmonics.Harmonic28 = GetHarmonicData(entities,28, QuantityCharacteristic.HRMS, phase, 1, 1 - Model.Harmonics.Channel1Data.Reduction);
                        Model.Harmonics.Channel1Data.EvenHarmonics.Harmonic30 = GetHarmonicData(entities,30, QuantityCharacteristic.HRMS, phase, 0.5, 1 - Model.Harmonics.Channel1Data.Reduction);
                        Model.Harmonics.Channel1Data.EvenHarmonics.Harmonic32 = GetHarmonicData(entities,32, QuantityCharacteristic.HRMS, phase, 0.5, 1 - Model.Harmonics.Channel1Data.Reduction);
                        Model.Harmonics.Channel1Data.EvenHarmonics.Harmonic34 = GetHarmonicData(entities,34, QuantityCharacteristic.HRMS, phase, 0.5, 1 - Model.Harmonics.Channel1Data.Reduction);

                        Model.Harmonics.Channel1Data.EvenHarmonics.Harmonic36 = GetHarmonicData(entities,36, QuantityCharacteristic.HRMS, phase, 0.5, 1 - Model.Harmonics.Channel1Data.Reduction);
                        Model.Harmonics.Channel1Data.EvenHarmonics.Harmonic38 = GetHarmonicData(entities,38, QuantityCharacteristic.HRMS, phase, 0.5, 1 - Model.Harmonics.Channel1Data.Reduction);
                        Model.Harmonics.Channel1Data.EvenHarmonics.Harmonic40 = GetHarmonicData(entities,40, QuantityCharacteristic.HRMS, phase, 0.5, 1 - Model.Harmonics.Channel1Data.Reduction);
                        Model.Harmonics.Channel1Data.EvenHarmonics.Harmonic42 = GetHarmonicData(entities,42, QuantityCharacteristic.HRMS, phase, 0.5, 1 - Model.Harmonics.Channel1Data.Reduction);
                        Model.Harmonics.Channel1Data.EvenHarmonics.Harmonic44 = GetHarmonicData(entities,44, QuantityCharacteristic.HRMS, phase, 0.5, 1 - Model.Harmonics.Channel1Data.Reduction);
                        Model.Harmonics.Channel1Data.EvenHarmonics.Harmonic46 = GetHarmonicData(entities,46, QuantityCharacteristic.HRMS, phase, 0.5, 1 - Model.Harmonics.Channel1Data.Reduction);
                        Model.Harmonics.Channel1Data.EvenHarmonics.Harmonic48 = GetHarmonicData(entities,48, QuantityCharacteristic.HRMS, phase, 0.5, 1 - Model.Harmonics.Channel1Data.Reduction);
                        // After this call channel 1 has its full set of reads, and the shared mean
                        // and max lists are turned into the table below.
                        Model.Harmonics.Channel1Data.EvenHarmonics.Harmonic50 = GetHarmonicData(entities,50, QuantityCharacteristic.HRMS, phase, 0.5, 1 - Model.Harmonics.Channel1Data.Reduction);
                    }

                    // The key list is built once and reused unchanged for all three channels'
                    // tables.
                    List<KeyValuePair<double, double>> keyValuePairList = new List<KeyValuePair<double, double>>();
                    // The key count follows the same end-date check as the extended orders: 51
                    // keys cover 0 to 50 when it passes and 26 keys cover 0 to 25 otherwise, so
                    // the table range matches the highest order read.
                    int keyCount = IsLaterThan2015(_endDate) ? 51 : 26;
                    for (int i = 0; i < keyCount; i++)
                    {
                        // Each key is the loop index as a double paired with the constant 100.0.
                        // For 26 keys the list runs (0, 100.0) to (25, 100.0).
                        keyValuePairList.Add(new KeyValuePair<double, double>(i, 100.0));
                    }
                    // Combines the current contents of the mean and max fields with the key list
                    // into points, which MoveListIfNull returns as KeyWithThreeValues entries.
                    List<KeyWithThreeValues> diagramPoints = MoveListIfNull( _harmonicsMeanList, _harmonicsMaxList, keyValuePairList);
                    // The table is titled "Harmonics 70" and built with four zero arguments.
                    // Tables are appended to DataTables.Tables in channel order, so channel 1's
                    // table always precedes those of channels 2 and 3.
                    DataTables.Tables.Add(CreateDataTableDistribution("Harmonics 70", diagramPoints, 0, 0, 0, 0));

                    // New empty lists replace the shared mean and max fields, so channel 2's table
                    // starts from lists that are empty when its reads begin, not from what channel
                    // 1 left behind.
                    _harmonicsMeanList = new List<KeyValuePair<double, double>>();
                    _harmonicsMaxList = new List<KeyValuePair<double, double>>();

                    // Reports 33 percent once the first channel's table is added.
                    OnTaskProgressChanged(new ProgressChangedEventArgs(33, null));

                    // Single phase stops after channel 1. Channel 3 is nested inside this block,
                    // so a single-phase run skips it as well and never reports 66.
                    if (_physicalConnection != SettingPhysicalConnection.SinglePhase)
                    {
                        // Same rule as channel 1, applied to the first ScalesL2 entry: a value of
                        // 95 gives a reduction of 0.05, and a missing, empty or NaN entry gives 0.
                        if (Model != null && Model.Settings != null && Model.Settings.ScalesL2 != null
                          && Model.Settings.ScalesL2.Count > 0
                          && !float.IsNaN(Model.Settings.ScalesL2[0]))
                            Model.Harmonics.Channel2Data.Reduction = (100 - Model.Settings.ScalesL2[0]) / 100;
                        else
                            Model.Harmonics.Channel2Data.Reduction = 0;

                        // The phase variable is reused: BC for the delta connection, BN otherwise,
                        // which replaces channel 1's phase before any channel 2 read.
                        phase = _physicalConnection == SettingPhysicalConnection.DeltaThreeVoltagesThreeCurrents ? Phase.BC : Phase.BN;
                        // Channel 2 uses its own factor, 1 - Channel2Data.Reduction, so a
                        // different scale setting on this line affects only these results.
                        Model.Harmonics.Channel2Data.OddHarminics.Harmonic1 = GetHarmonicData(entities,1, QuantityCharacteristic.HRMS, phase, 5, 1 - Model.Harmonics.Channel2Data.Reduction);
                        Model.Harmonics.Channel2Data.OddHarminics.Harmonic3 = GetHarmonicData(entities,3, QuantityCharacteristic.HRMS, phase, 5, 1 - Model.Harmonics.Channel2Data.Reduction);
                        Model.Harmonics.Channel2Data.OddHarminics.Harmonic5 = GetHarmonicData(entities,5, QuantityCharacteristic.HRMS, phase, 6, 1 - Model.Harmonics.Channel2Data.Reduction);
                        Model.Harmonics.Channel2Data.OddHarminics.Harmonic7 = GetHarmonicData(entities,7, QuantityCharacteristic.HRMS, phase, 5, 1 - Model.Harmonics.Channel2Data.Reduction);
                        Model.Harmonics.Channel2Data.OddHarminics.Harmonic9 = GetHarmonicData(entities,9, QuantityCharacteristic.HRMS, phase, 1.5, 1 - Model.Harmonics.Channel2Data.Reduction);


                        Model.Harmonics.Channel2Data.OddHarminics.Harmonic11 = GetHarmonicData(entities,11, QuantityCharacteristic.HRMS, phase, 3.5, 1 - Model.Harmonics.Channel2Data.Reduction);
                        Model.Harmonics.Channel2Data.OddHarminics.Harmonic13 = GetHarmonicData(entities,13, QuantityCharacteristic.HRMS, phase, 3, 1 - Model.Harmonics.Channel2Data.Reduction);
                        // The per-order constants match those of channel 1 at the same orders;
                        // only the phase and the factor differ between channels.
                        Model.Harmonics.Channel2Data.OddHarminics.Harmonic15 = GetHarmonicData(entities,15, QuantityCharacteristic.HRMS, phase, 0.5, 1 - Model.Harmonics.Channel2Data.Reduction);
                        Model.Harmonics.Channel2Data.OddHarminics.Harmonic17 = GetHarmonicData(entities,17, QuantityCharacteristic.HRMS, phase, 2, 1 - Model.Harmonics.Channel2Data.Reduction);
                        Model.Harmonics.Channel2Data.OddHarminics.Harmonic19 = GetHarmonicData(entities,19, QuantityCharacteristic.HRMS, phase, 0.5, 1 - Model.Harmonics.Channel2Data.Reduction);


                        Model.Harmonics.Channel2Data.OddHarminics.Harmonic21 = GetHarmonicData(entities,21, QuantityCharacteristic.HRMS, phase, 0.5, 1 - Model.Harmonics.Channel2Data.Reduction);
                        Model.Harmonics.Channel2Data.OddHarminics.Harmonic23 = GetHarmonicData(entities,23, QuantityCharacteristic.HRMS, phase, 1.5, 1 - Model.Harmonics.Channel2Data.Reduction);
                        // Orders up to 25 are read unconditionally for channel 2 as well.
                        Model.Harmonics.Channel2Data.OddHarminics.Harmonic25 = GetHarmonicData(entities,25, QuantityCharacteristic.HRMS, phase, 1.5, 1 - Model.Harmonics.Channel2Data.Reduction);

                        // The end-date check is evaluated again here and gates the extended odd
                        // orders of channel 2.
                        if (IsLaterThan2015(_endDate))
                        {
                            Model.Harmonics.Channel2Data.OddHarminics.Harmonic27 = GetHarmonicData(entities,27, QuantityCharacteristic.HRMS, phase, 5, 1 - Model.Harmonics.Channel2Data.Reduction);
                            Model.Harmonics.Channel2Data.OddHarminics.Harmonic29 = GetHarmonicData(entities,29, QuantityCharacteristic.HRMS, phase, 6, 1 - Model.Harmonics.Channel2Data.Reduction);
                            Model.Harmonics.Channel2Data.OddHarminics.Harmonic31 = GetHarmonicData(entities,31, QuantityCharacteristic.HRMS, phase, 5, 1 - Model.Harmonics.Channel2Data.Reduction);
                            Model.Harmonics.Channel2Data.OddHarminics.Harmonic33 = GetHarmonicData(entities,33, QuantityCharacteristic.HRMS, phase, 1.5, 1 - Model.Harmonics.Channel2Data.Reduction);
                            Model.Harmonics.Channel2Data.OddHarminics.Harmonic35 = GetHarmonicData(entities,35, QuantityCharacteristic.HRMS, phase, 3.5, 1 - Model.Harmonics.Channel2Data.Reduction);
                            Model.Harmonics.Channel2Data.OddHarminics.Harmonic37 = GetHarmonicData(entities,37, QuantityCharacteristic.HRMS, phase, 3, 1 - Model.Harmonics.Channel2Data.Reduction);
                            Model.Harmonics.Channel2Data.OddHarminics.Harmonic39 = GetHarmonicData(entities,39, QuantityCharacteristic.HRMS, phase, 0.5, 1 - Model.Harmonics.Channel2Data.Reduction);
                            Model.Harmonics.Channel2Data.OddHarminics.Harmonic41 = GetHarmonicData(entities,41, QuantityCharacteristic.HRMS, phase, 2, 1 - Model.Harmonics.Channel2Data.Reduction);
                            Model.Harmonics.Channel2Data.OddHarminics.Harmonic43 = GetHarmonicData(entities,43, QuantityCharacteristic.HRMS, phase, 0.5, 1 - Model.Harmonics.Channel2Data.Reduction);
                            Model.Harmonics.Channel2Data.OddHarminics.Harmonic45 = GetHarmonicData(entities,45, QuantityCharacteristic.HRMS, phase, 0.5, 1 - Model.Harmonics.Channel2Data.Reduction);
                            Model.Harmonics.Channel2Data.OddHarminics.Harmonic47 = GetHarmonicData(entities,47, QuantityCharacteristic.HRMS, phase, 1.5, 1 - Model.Harmonics.Channel2Data.Reduction);
                            // Order 49 is the highest odd order read, matching channel 1.
                            Model.Harmonics.Channel2Data.OddHarminics.Harmonic49 = GetHarmonicData(entities,49, QuantityCharacteristic.HRMS, phase, 1.5, 1 - Model.Harmonics.Channel2Data.Reduction);
                        }

                        // Even orders start only after all odd reads for this channel are done,
                        // the same ordering as channel 1.
                        Model.Harmonics.Channel2Data.EvenHarmonics.Harmonic2 = GetHarmonicData(entities,2, QuantityCharacteristic.HRMS, phase, 2, 1 - Model.Harmonics.Channel2Data.Reduction);
                        Model.Harmonics.Channel2Data.EvenHarmonics.Harmonic4 = GetHarmonicData(entities,4, QuantityCharacteristic.HRMS, phase, 1, 1 - Model.Harmonics.Channel2Data.Reduction);
                        Model.Harmonics.Channel2Data.EvenHarmonics.Harmonic6 = GetHarmonicData(entities,6, QuantityCharacteristic.HRMS, phase, .5, 1 - Model.Harmonics.Channel2Data.Reduction);
                        Model.Harmonics.Channel2Data.EvenHarmonics.Harmonic8 = GetHarmonicData(entities,8, QuantityCharacteristic.HRMS, phase, .5, 1 - Model.Harmonics.Channel2Data.Reduction);

                        Model.Harmonics.Channel2Data.EvenHarmonics.Harmonic10 = GetHarmonicData(entities,10, QuantityCharacteristic.HRMS, phase, 0.5, 1 - Model.Harmonics.Channel2Data.Reduction);
                        Model.Harmonics.Channel2Data.EvenHarmonics.Harmonic12 = GetHarmonicData(entities,12, QuantityCharacteristic.HRMS, phase, 0.5, 1 - Model.Harmonics.Channel2Data.Reduction);
                        Model.Harmonics.Channel2Data.EvenHarmonics.Harmonic14 = GetHarmonicData(entities,14, QuantityCharacteristic.HRMS, phase, 0.5, 1 - Model.Harmonics.Channel2Data.Reduction);
                        Model.Harmonics.Channel2Data.EvenHarmonics.Harmonic16 = GetHarmonicData(entities,16, QuantityCharacteristic.HRMS, phase, 0.5, 1 - Model.Harmonics.Channel2Data.Reduction);
                        Model.Harmonics.Channel2Data.EvenHarmonics.Harmonic18 = GetHarmonicData(entities,18, QuantityCharacteristic.HRMS, phase, 0.5, 1 - Model.Harmonics.Channel2Data.Reduction);
                        Model.Harmonics.Channel2Data.EvenHarmonics.Harmonic20 = GetHarmonicData(entities,20, QuantityCharacteristic.HRMS, phase, 0.5, 1 - Model.Harmonics.Channel2Data.Reduction);
                        Model.Harmonics.Channel2Data.EvenHarmonics.Harmonic22 = GetHarmonicData(entities,22, QuantityCharacteristic.HRMS, phase, 0.5, 1 - Model.Harmonics.Channel2Data.Reduction);
                        // Even orders 2 to 24 are set for channel 2 regardless of the end date.
                        Model.Harmonics.Channel2Data.EvenHarmonics.Harmonic24 = GetHarmonicData(entities,24, QuantityCharacteristic.HRMS, phase, 0.5, 1 - Model.Harmonics.Channel2Data.Reduction);

                        // Gates even orders 26 to 50 for channel 2, consistent with the 51-key
                        // list chosen earlier from the same check.
                        if (IsLaterThan2015(_endDate))
                        {
                            Model.Harmonics.Channel2Data.EvenHarmonics.Harmonic26 = GetHarmonicData(entities,26, QuantityCharacteristic.HRMS, phase, 2, 1 - Model.Harmonics.Channel2Data.Reduction);
                            Model.Harmonics.Channel2Data.EvenHarmonics.Harmonic28 = GetHarmonicData(entities,28, QuantityCharacteristic.HRMS, phase, 1, 1 - Model.Harmonics.Channel2Data.Reduction);
                            Model.Harmonics.Channel2Data.EvenHarmonics.Harmonic30 = GetHarmonicData(entities,30, QuantityCharacteristic.HRMS, phase, 0.5, 1 - Model.Harmonics.Channel2Data.Reduction);
                            Model.Harmonics.Channel2Data.EvenHarmonics.Harmonic32 = GetHarmonicData(entities,32, QuantityCharacteristic.HRMS, phase, 0.5, 1 - Model.Harmonics.Channel2Data.Reduction);
                            Model.Harmonics.Channel2Data.EvenHarmonics.Harmonic34 = GetHarmonicData(entities,34, QuantityCharacteristic.HRMS, phase, 0.5, 1 - Model.Harmonics.Channel2Data.Reduction);

                            Model.Harmonics.Channel2Data.EvenHarmonics.Harmonic36 = GetHarmonicData(entities,36, QuantityCharacteristic.HRMS, phase, 0.5, 1 - Model.Harmonics.Channel2Data.Reduction);
                            Model.Harmonics.Channel2Data.EvenHarmonics.Harmonic38 = GetHarmonicData(entities,38, QuantityCharacteristic.HRMS, phase, 0.5, 1 - Model.Harmonics.Channel2Data.Reduction);
                            Model.Harmonics.Channel2Data.EvenHarmonics.Harmonic40 = GetHarmonicData(entities,40, QuantityCharacteristic.HRMS, phase, 0.5, 1 - Model.Harmonics.Channel2Data.Reduction);
                            Model.Harmonics.Channel2Data.EvenHarmonics.Harmonic42 = GetHarmonicData(entities,42, QuantityCharacteristic.HRMS, phase, 0.5, 1 - Model.Harmonics.Channel2Data.Reduction);
                            Model.Harmonics.Channel2Data.EvenHarmonics.Harmonic44 = GetHarmonicData(entities,44, QuantityCharacteristic.HRMS, phase, 0.5, 1 - Model.Harmonics.Channel2Data.Reduction);
                            Model.Harmonics.Channel2Data.EvenHarmonics.Harmonic46 = GetHarmonicData(entities,46, QuantityCharacteristic.HRMS, phase, 0.5, 1 - Model.Harmonics.Channel2Data.Reduction);
                            Model.Harmonics.Channel2Data.EvenHarmonics.Harmonic48 = GetHarmonicData(entities,48, QuantityCharacteristic.HRMS, phase, 0.5, 1 - Model.Harmonics.Channel2Data.Reduction);
                            // Order 50 is the last even read and matches the highest key in the
                            // 51-entry list.
                            Model.Harmonics.Channel2Data.EvenHarmonics.Harmonic50 = GetHarmonicData(entities,50, QuantityCharacteristic.HRMS, phase, 0.5, 1 - Model.Harmonics.Channel2Data.Reduction);
                        }

                        // The same key list instance built for channel 1 is passed again, so the
                        // key range is identical across the tables.
                        List<KeyWithThreeValues> diagramPoints2 = MoveListIfNull( _harmonicsMeanList, _harmonicsMaxList, keyValuePairList);
                        // Channel 2's table is titled "Harmonics 71" and is appended after channel
                        // 1's table.
                        DataTables.Tables.Add(CreateDataTableDistribution("Harmonics 71", diagramPoints2, 0, 0, 0, 0));

                        // The lists are reset again, so channel 3 begins with empty mean and max
                        // lists.
                        _harmonicsMeanList = new List<KeyValuePair<double, double>>();
                        _harmonicsMaxList = new List<KeyValuePair<double, double>>();

                        // Reports 66 percent; runs that skip channel 3 jump from here straight to
                        // 100.
                        OnTaskProgressChanged(new ProgressChangedEventArgs(66, null));


                        // Split single phase stops after two channels; star and delta
                        // three-voltage connections go on to channel 3.
                        if (_physicalConnection != SettingPhysicalConnection.SplitSinglePhase/*6*/)
                        {
                            // Same derivation from the first ScalesL3 entry: a value of 80 gives
                            // (100 - 80) / 100 = 0.2 and a factor of 0.8 in the calls below.
                            if (Model != null && Model.Settings != null && Model.Settings.ScalesL3 !=
                                null && Model.Settings.ScalesL3.Count > 0
                                && !float.IsNaN(Model.Settings.ScalesL3[0]))
                                Model.Harmonics.Channel3Data.Reduction = (100 - Model.Settings.ScalesL3[0]) / 100;
                            else
                                Model.Harmonics.Channel3Data.Reduction = 0;

                            // CA for the delta connection, CN otherwise, completing the AB/BC/CA
                            // and AN/BN/CN sequences across the three channels.
                            phase = _physicalConnection == SettingPhysicalConnection.DeltaThreeVoltagesThreeCurrents ? Phase.CA : Phase.CN;
                            // Every channel 3 read uses 1 - Channel3Data.Reduction, independent of
                            // the first two channels' scales.
                            Model.Harmonics.Channel3Data.OddHarminics.Harmonic1 = GetHarmonicData(entities,1, QuantityCharacteristic.HRMS, phase, 5, 1 - Model.Harmonics.Channel3Data.Reduction);
                            Model.Harmonics.Channel3Data.OddHarminics.Harmonic3 = GetHarmonicData(entities,3, QuantityCharacteristic.HRMS, phase, 5, 1 - Model.Harmonics.Channel3Data.Reduction);
                            Model.Harmonics.Channel3Data.OddHarminics.Harmonic5 = GetHarmonicData(entities,5, QuantityCharacteristic.HRMS, phase, 6, 1 - Model.Harmonics.Channel3Data.Reduction);
                            Model.Harmonics.Channel3Data.OddHarminics.Harmonic7 = GetHarmonicData(entities,7, QuantityCharacteristic.HRMS, phase, 5, 1 - Model.Harmonics.Channel3Data.Reduction);
                            Model.Harmonics.Channel3Data.OddHarminics.Harmonic9 = GetHarmonicData(entities,9, QuantityCharacteristic.HRMS, phase, 1.5, 1 - Model.Harmonics.Channel3Data.Reduction);


                            Model.Harmonics.Channel3Data.OddHarminics.Harmonic11 = GetHarmonicData(entities,11, QuantityCharacteristic.HRMS, phase, 3.5, 1 - Model.Harmonics.Channel3Data.Reduction);
                            Model.Harmonics.Channel3Data.OddHarminics.Harmonic13 = GetHarmonicData(entities,13, QuantityCharacteristic.HRMS, phase, 3, 1 - Model.Harmonics.Channel3Data.Reduction);
                            Model.Harmonics.Channel3Data.OddHarminics.Harmonic15 = GetHarmonicData(entities,15, QuantityCharacteristic.HRMS, phase, 0.5, 1 - Model.Harmonics.Channel3Data.Reduction);
                            Model.Harmonics.Channel3Data.OddHarminics.Harmonic17 = GetHarmonicData(entities,17, QuantityCharacteristic.HRMS, phase, 2, 1 - Model.Harmonics.Channel3Data.Reduction);
                            Model.Harmonics.Channel3Data.OddHarminics.Harmonic19 = GetHarmonicData(entities,19, QuantityCharacteristic.HRMS, phase, 0.5, 1 - Model.Harmonics.Channel3Data.Reduction);


                            Model.Harmonics.Channel3Data.OddHarminics.Harmonic21 = GetHarmonicData(entities,21, QuantityCharacteristic.HRMS, phase, 0.5, 1 - Model.Harmonics.Channel3Data.Reduction);
                            Model.Harmonics.Channel3Data.OddHarminics.Harmonic23 = GetHarmonicData(entities,23, QuantityCharacteristic.HRMS, phase, 1.5, 1 - Model.Harmonics.Channel3Data.Reduction);
                            // Orders 1 to 25 are read for channel 3 without regard to the end
                            // date.
                            Model.Harmonics.Channel3Data.OddHarminics.Harmonic25 = GetHarmonicData(entities,25, QuantityCharacteristic.HRMS, phase, 1.5, 1 - Model.Harmonics.Channel3Data.Reduction);

                            // Extended odd orders for channel 3, behind the same end-date check.
                            if (IsLaterThan2015(_endDate))
                            {
                                Model.Harmonics.Channel3Data.OddHarminics.Harmonic27 = GetHarmonicData(entities,27, QuantityCharacteristic.HRMS, phase, 5, 1 - Model.Harmonics.Channel3Data.Reduction);
                                Model.Harmonics.Channel3Data.OddHarminics.Harmonic29 = GetHarmonicData(entities,29, QuantityCharacteristic.HRMS, phase, 6, 1 - Model.Harmonics.Channel3Data.Reduction);
                                Model.Harmonics.Channel3Data.OddHarminics.Harmonic31 = GetHarmonicData(entities,31, QuantityCharacteristic.HRMS, phase, 5, 1 - Model.Harmonics.Channel3Data.Reduction);
                                Model.Harmonics.Channel3Data.OddHarminics.Harmonic33 = GetHarmonicData(entities,33, QuantityCharacteristic.HRMS, phase, 1.5, 1 - Model.Harmonics.Channel3Data.Reduction);
                                Model.Harmonics.Channel3Data.OddHarminics.Harmonic35 = GetHarmonicData(entities,35, QuantityCharacteristic.HRMS, phase, 3.5, 1 - Model.Harmonics.Channel3Data.Reduction);
                                Model.Harmonics.Channel3Data.OddHarminics.Harmonic37 = GetHarmonicData(entities,37, QuantityCharacteristic.HRMS, phase, 3, 1 - Model.Harmonics.Channel3Data.Reduction);
                                Model.Harmonics.Channel3Data.OddHarminics.Harmonic39 = GetHarmonicData(entities,39, QuantityCharacteristic.HRMS, phase, 0.5, 1 - Model.Harmonics.Channel3Data.Reduction);
                                Model.Harmonics.Channel3Data.OddHarminics.Harmonic41 = GetHarmonicData(entities,41, QuantityCharacteristic.HRMS, phase, 2, 1 - Model.Harmonics.Channel3Data.Reduction);
                                Model.Harmonics.Channel3Data.OddHarminics.Harmonic43 = GetHarmonicData(entities,43, QuantityCharacteristic.HRMS, phase, 0.5, 1 - Model.Harmonics.Channel3Data.Reduction);
                                Model.Harmonics.Channel3Data.OddHarminics.Harmonic45 = GetHarmonicData(entities,45, QuantityCharacteristic.HRMS, phase, 0.5, 1 - Model.Harmonics.Channel3Data.Reduction);
                                Model.Harmonics.Channel3Data.OddHarminics.Harmonic47 = GetHarmonicData(entities,47, QuantityCharacteristic.HRMS, phase, 1.5, 1 - Model.Harmonics.Channel3Data.Reduction);
                                Model.Harmonics.Channel3Data.OddHarminics.Harmonic49 = GetHarmonicData(entities,49, QuantityCharacteristic.HRMS, phase, 1.5, 1 - Model.Harmonics.Channel3Data.Reduction);
                            }

                            // Even orders 2 to 24 for channel 3, read after its odd orders.
                            Model.Harmonics.Channel3Data.EvenHarmonics.Harmonic2 = GetHarmonicData(entities,2, QuantityCharacteristic.HRMS, phase, 2, 1 - Model.Harmonics.Channel3Data.Reduction);
                            Model.Harmonics.Channel3Data.EvenHarmonics.Harmonic4 = GetHarmonicData(entities,4, QuantityCharacteristic.HRMS, phase, 1, 1 - Model.Harmonics.Channel3Data.Reduction);
                            Model.Harmonics.Channel3Data.EvenHarmonics.Harmonic6 = GetHarmonicData(entities,6, QuantityCharacteristic.HRMS, phase, .5, 1 - Model.Harmonics.Channel3Data.Reduction);
                            Model.Harmonics.Channel3Data.EvenHarmonics.Harmonic8 = GetHarmonicData(entities,8, QuantityCharacteristic.HRMS, phase, .5, 1 - Model.Harmonics.Channel3Data.Reduction);

                            Model.Harmonics.Channel3Data.EvenHarmonics.Harmonic10 = GetHarmonicData(entities,10, QuantityCharacteristic.HRMS, phase, 0.5, 1 - Model.Harmonics.Channel3Data.Reduction);
                            Model.Harmonics.Channel3Data.EvenHarmonics.Harmonic12 = GetHarmonicData(entities,12, QuantityCharacteristic.HRMS, phase, 0.5, 1 - Model.Harmonics.Channel3Data.Reduction);
                            Model.Harmonics.Channel3Data.EvenHarmonics.Harmonic14 = GetHarmonicData(entities,14, QuantityCharacteristic.HRMS, phase, 0.5, 1 - Model.Harmonics.Channel3Data.Reduction);
                            Model.Harmonics.Channel3Data.EvenHarmonics.Harmonic16 = GetHarmonicData(entities,16, QuantityCharacteristic.HRMS, phase, 0.5, 1 - Model.Harmonics.Channel3Data.Reduction);
                            Model.Harmonics.Channel3Data.EvenHarmonics.Harmonic18 = GetHarmonicData(entities,18, QuantityCharacteristic.HRMS, phase, 0.5, 1 - Model.Harmonics.Channel3Data.Reduction);
                            Model.Harmonics.Channel3Data.EvenHarmonics.Harmonic20 = GetHarmonicData(entities,20, QuantityCharacteristic.HRMS, phase, 0.5, 1 - Model.Harmonics.Channel3Data.Reduction);
                            Model.Harmonics.Channel3Data.EvenHarmonics.Harmonic22 = GetHarmonicData(entities,22, QuantityCharacteristic.HRMS, phase, 0.5, 1 - Model.Harmonics.Channel3Data.Reduction);
                            Model.Harmonics.Channel3Data.EvenHarmonics.Harmonic24 = GetHarmonicData(entities,24, QuantityCharacteristic.HRMS, phase, 0.5, 1 - Model.Harmonics.Channel3Data.Reduction);

                            // Extended even orders for channel 3, behind the same end-date check.
                            if (IsLaterThan2015(_endDate))
                            {
                                Model.Harmonics.Channel3Data.EvenHarmonics.Harmonic26 = GetHarmonicData(entities,26, QuantityCharacteristic.HRMS, phase, 2, 1 - Model.Harmonics.Channel3Data.Reduction);
                                Model.Harmonics.Channel3Data.EvenHarmonics.Harmonic28 = GetHarmonicData(entities,28, QuantityCharacteristic.HRMS, phase, 1, 1 - Model.Harmonics.Channel3Data.Reduction);
                                Model.Harmonics.Channel3Data.EvenHarmonics.Harmonic30 = GetHarmonicData(entities,30, QuantityCharacteristic.HRMS, phase, 0.5, 1 - Model.Harmonics.Channel3Data.Reduction);
                                Model.Harmonics.Channel3Data.EvenHarmonics.Harmonic32 = GetHarmonicData(entities,32, QuantityCharacteristic.HRMS, phase, 0.5, 1 - Model.Harmonics.Channel3Data.Reduction);
                                Model.Harmonics.Channel3Data.EvenHarmonics.Harmonic34 = GetHarmonicData(entities,34, QuantityCharacteristic.HRMS, phase, 0.5, 1 - Model.Harmonics.Channel3Data.Reduction);

                                Model.Harmonics.Channel3Data.EvenHarmonics.Harmonic36 = GetHarmonicData(entities,36, QuantityCharacteristic.HRMS, phase, 0.5, 1 - Model.Harmonics.Channel3Data.Reduction);
                                Model.Harmonics.Channel3Data.EvenHarmonics.Harmonic38 = GetHarmonicData(entities,38, QuantityCharacteristic.HRMS, phase, 0.5, 1 - Model.Harmonics.Channel3Data.Reduction);
                                Model.Harmonics.Channel3Data.EvenHarmonics.Harmonic40 = GetHarmonicData(entities,40, QuantityCharacteristic.HRMS, phase, 0.5, 1 - Model.Harmonics.Channel3Data.Reduction);
                                Model.Harmonics.Channel3Data.EvenHarmonics.Harmonic42 = GetHarmonicData(entities,42, QuantityCharacteristic.HRMS, phase, 0.5, 1 - Model.Harmonics.Channel3Data.Reduction);
                                Model.Harmonics.Channel3Data.EvenHarmonics.Harmonic44 = GetHarmonicData(entities,44, QuantityCharacteristic.HRMS, phase, 0.5, 1 - Model.Harmonics.Channel3Data.Reduction);
                                Model.Harmonics.Channel3Data.EvenHarmonics.Harmonic46 = GetHarmonicData(entities,46, QuantityCharacteristic.HRMS, phase, 0.5, 1 - Model.Harmonics.Channel3Data.Reduction);
                                Model.Harmonics.Channel3Data.EvenHarmonics.Harmonic48 = GetHarmonicData(entities,48, QuantityCharacteristic.HRMS, phase, 0.5, 1 - Model.Harmonics.Channel3Data.Reduction);
                                // Channel 3's last read; the shared lists are then turned into its
                                // table.
                                Model.Harmonics.Channel3Data.EvenHarmonics.Harmonic50 = GetHarmonicData(entities,50, QuantityCharacteristic.HRMS, phase, 0.5, 1 - Model.Harmonics.Channel3Data.Reduction);
                            }

                            // Uses the shared key list a third time, so all three tables share one
                            // key range.
                            List<KeyWithThreeValues> diagramPoints3 = MoveListIfNull( _harmonicsMeanList, _harmonicsMaxList, keyValuePairList);
                            // Channel 3's table is titled "Harmonics 72" and is always the last
                            // table this method adds.
                            DataTables.Tables.Add(CreateDataTableDistribution("Harmonics 72", diagramPoints3, 0, 0, 0, 0));

                            // After the last channel the fields are left as fresh empty lists,
                            // which is also the state they are left in after one or two channels.
                            _harmonicsMeanList = new List<KeyValuePair<double, double>>();
                            _harmonicsMaxList = new List<KeyValuePair<double, double>>();
                        }
                    }
                }
                finally
                {
                    // Runs on both success and failure, so the context is released before the
                    // outer catch reports an error and before progress reaches 100.
                    if (entities != null)
                        entities.Dispose();
                }

                // The 100 percent event is raised only on success; an exception skips it, so
                // listeners see the last value reached, such as 33 or 66.
                OnTaskProgressChanged(new ProgressChangedEventArgs(100, null));

                // Success means every applicable channel was read and its table added; for a
                // single-phase run that is channel 1 only.
                return true;
            }
            catch (Exception e)
            {
                // The error goes to the event aggregator when one is set, tagged with this
                // method's name; without one, the method name, a fixed message and the exception
                // text are appended to _errorBuilder.
                if (eventAggregator != null)
                    eventAggregator.PublicError(nameof(BuildHarmonics), e);
                else
                    _errorBuilder.Append(nameof(BuildHarmonics) + ": Ошибка при создании гармоник " + e);
                // Values already written to the model and tables already added to DataTables
                // before the exception are not removed, so a false result can leave partial output
                // behind.
                return false;
            }
        }
    }
}
