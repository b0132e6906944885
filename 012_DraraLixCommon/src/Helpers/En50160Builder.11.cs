using System;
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
        /// This builds the harmonic tables and one diagram entry for each measured phase or line,
        /// in A, B, C order. It returns true only if every built section completes.
        /// </summary>
        private bool BuildHarmonics()
        {
            try
            {
                // Progress moves through 0, 33, 66 and 100, one step after each section. If a
                // section is skipped, the value goes straight to 100.
                ExService.UpdateProgress(this, 0);
                // One context serves every table in every section. It is disposed in the finally
                // block below, even when a table call throws.
                var entities = new DraraLixDbContext();

                try
                {
                    // When the first TreshKratkA entry exists and is a number, the coefficient
                    // gets (100 - value) / 100, so 95 gives 0.05 and each table below receives 1 -
                    // 0.05 = 0.95. A missing list, an empty list or NaN falls back to Set(0), so
                    // the tables receive 1.
                    if (Parameters != null && Parameters.ManualPodkl != null && Parameters.ManualPodkl.TreshKratkA != null
                        && Parameters.ManualPodkl.TreshKratkA.Count > 0
                        && !float.IsNaN(Parameters.ManualPodkl.TreshKratkA[0]))
                        Parameters.Reports.CoeffNaplA.Set((100 - Parameters.ManualPodkl.TreshKratkA[0]) / 100);
                    else
                        Parameters.Reports.CoeffNaplA.Set(0);

                    var phase = Phase.PhaseA;
                    // A V380a connection reads line quantities (AB, BC, CA) instead of phase
                    // quantities. The B and C sections below make the same choice again through
                    // their own ternaries.
                    if (_physicalConnection == SettingPhysicalConnection.V380a)

                        phase = Phase.LineAB;
                    // Every table for this phase takes 1 - CoeffNaplA.Value as its last argument,
                    // so Set must run before the first CreateHarmonicTable call. The fifth
                    // argument is the per-order limit, and every call shares the one context
                    // opened above.
                    Parameters.Reports.CoeffNaplA.OddHarmonics.Harmonic1 = CreateHarmonicTable(entities,1, QuantityCharacteristic.Normal, phase, 5, 1 - Parameters.Reports.CoeffNaplA.Value);
                    Parameters.Reports.CoeffNaplA.OddHarmonics.Harmonic3 = CreateHarmonicTable(entities,3, QuantityCharacteristic.Normal, phase, 5, 1 - Parameters.Reports.CoeffNaplA.Value);
                    Parameters.Reports.CoeffNaplA.OddHarmonics.Harmonic5 = CreateHarmonicTable(entities,5, QuantityCharacteristic.Normal, phase, 6, 1 - Parameters.Reports.CoeffNaplA.Value);
                    Parameters.Reports.CoeffNaplA.OddHarmonics.Harmonic7 = CreateHarmonicTable(entities,7, QuantityCharacteristic.Normal, phase, 5, 1 - Parameters.Reports.CoeffNaplA.Value);
                    Parameters.Reports.CoeffNaplA.OddHarmonics.Harmonic9 = CreateHarmonicTable(entities,9, QuantityCharacteristic.Normal, phase, 1.5, 1 - Parameters.Reports.CoeffNaplA.Value);

                    Parameters.Reports.CoeffNaplA.OddHarmonics.Harmonic11 = CreateHarmonicTable(entities,11, QuantityCharacteristic.Normal, phase, 3.5, 1 - Parameters.Reports.CoeffNaplA.Value);
                    Parameters.Reports.CoeffNaplA.OddHarmonics.Harmonic13 = CreateHarmonicTable(entities,13, QuantityCharacteristic.Normal, phase, 3, 1 - Parameters.Reports.CoeffNaplA.Value);
                    Parameters.Reports.CoeffNaplA.OddHarmonics.Harmonic15 = CreateHarmonicTable(entities,15, QuantityCharacteristic.Normal, phase, 0.5, 1 - Parameters.Reports.CoeffNaplA.Value);
                    Parameters.Reports.CoeffNaplA.OddHarmonics.Harmonic17 = CreateHarmonicTable(entities,17, QuantityCharacteristic.Normal, phase, 2, 1 - Parameters.Reports.CoeffNaplA.Value);
                    Parameters.Reports.CoeffNaplA.OddHarmonics.Harmonic19 = CreateHarmonicTable(entities,19, QuantityCharacteristic.Normal, phase, 0.5, 1 - Parameters.Reports.CoeffNaplA.Value);

                    Parameters.Reports.CoeffNaplA.OddHarmonics.Harmonic21 = CreateHarmonicTable(entities,21, QuantityCharacteristic.Normal, phase, 0.5, 1 - Parameters.Reports.CoeffNaplA.Value);
                    Parameters.Reports.CoeffNaplA.OddHarmonics.Harmonic23 = CreateHarmonicTable(entities,23, QuantityCharacteristic.Normal, phase, 1.5, 1 - Parameters.Reports.CoeffNaplA.Value);
                    Parameters.Reports.CoeffNaplA.OddHarmonics.Harmonic25 = CreateHarmonicTable(entities,25, QuantityCharacteristic.Normal, phase, 1.5, 1 - Parameters.Reports.CoeffNaplA.Value);

                    //2015+
                    if (Misc.IsLaterThan2015(Parameters.DateTimeTo))
                    {
                        // Orders 27 to 49 are built only when Misc.IsLaterThan2015 accepts
                        // DateTimeTo. For earlier periods these properties are never assigned here
                        // and keep whatever they held before.
                        Parameters.Reports.CoeffNaplA.OddHarmonics.Harmonic27 = CreateHarmonicTable(entities,27, QuantityCharacteristic.Normal, phase, 5, 1 - Parameters.Reports.CoeffNaplA.Value);
                        Parameters.Reports.CoeffNaplA.OddHarmonics.Harmonic29 = CreateHarmonicTable(entities,29, QuantityCharacteristic.Normal, phase, 6, 1 - Parameters.Reports.CoeffNaplA.Value);
                        Parameters.Reports.CoeffNaplA.OddHarmonics.Harmonic31 = CreateHarmonicTable(entities,31, QuantityCharacteristic.Normal, phase, 5, 1 - Parameters.Reports.CoeffNaplA.Value);
                        Parameters.Reports.CoeffNaplA.OddHarmonics.Harmonic33 = CreateHarmonicTable(entities,33, QuantityCharacteristic.Normal, phase, 1.5, 1 - Parameters.Reports.CoeffNaplA.Value);
                        Parameters.Reports.CoeffNaplA.OddHarmonics.Harmonic35 = CreateHarmonicTable(entities,35, QuantityCharacteristic.Normal, phase, 3.5, 1 - Parameters.Reports.CoeffNaplA.Value);

                        Parameters.Reports.CoeffNaplA.OddHarmonics.Harmonic37 = CreateHarmonicTable(entities,37, QuantityCharacteristic.Normal, phase, 3, 1 - Parameters.Reports.CoeffNaplA.Value);
                        Parameters.Reports.CoeffNaplA.OddHarmonics.Harmonic39 = CreateHarmonicTable(entities,39, QuantityCharacteristic.Normal, phase, 0.5, 1 - Parameters.Reports.CoeffNaplA.Value);
                        Parameters.Reports.CoeffNaplA.OddHarmonics.Harmonic41 = CreateHarmonicTable(entities,41, QuantityCharacteristic.Normal, phase, 2, 1 - Parameters.Reports.CoeffNaplA.Value);
                        Parameters.Reports.CoeffNaplA.OddHarmonics.Harmonic43 = CreateHarmonicTable(entities,43, QuantityCharacteristic.Normal, phase, 0.5, 1 - Parameters.Reports.CoeffNaplA.Value);
                        Parameters.Reports.CoeffNaplA.OddHarmonics.Harmonic45 = CreateHarmonicTable(entities,45, QuantityCharacteristic.Normal, phase, 0.5, 1 - Parameters.Reports.CoeffNaplA.Value);
                        Parameters.Reports.CoeffNaplA.OddHarmonics.Harmonic47 = CreateHarmonicTable(entities,47, QuantityCharacteristic.Normal, phase, 1.5, 1 - Parameters.Reports.CoeffNaplA.Value);
                        Parameters.Reports.CoeffNaplA.OddHarmonics.Harmonic49 = CreateHarmonicTable(entities,49, QuantityCharacteristic.Normal, phase, 1.5, 1 - Parameters.Reports.CoeffNaplA.Value);

                    }

                    Parameters.Reports.CoeffNaplA.EvenHarmonics.Harmonic2 = CreateHarmonicTable(entities,2, QuantityCharacteristic.Normal, phase, 2, 1 - Parameters.Reports.CoeffNaplA.Value);
                    Parameters.Reports.CoeffNaplA.EvenHarmonics.Harmonic4 = CreateHarmonicTable(entities,4, QuantityCharacteristic.Normal, phase, 1, 1 - Parameters.Reports.CoeffNaplA.Value);
                    Parameters.Reports.CoeffNaplA.EvenHarmonics.Harmonic6 = CreateHarmonicTable(entities,6, QuantityCharacteristic.Normal, phase, .5, 1 - Parameters.Reports.CoeffNaplA.Value);
                    Parameters.Reports.CoeffNaplA.EvenHarmonics.Harmonic8 = CreateHarmonicTable(entities,8, QuantityCharacteristic.Normal, phase, .5, 1 - Parameters.Reports.CoeffNaplA.Value);

                    Parameters.Reports.CoeffNaplA.EvenHarmonics.Harmonic10 = CreateHarmonicTable(entities,10, QuantityCharacteristic.Normal, phase, 0.5, 1 - Parameters.Reports.CoeffNaplA.Value);
                    Parameters.Reports.CoeffNaplA.EvenHarmonics.Harmonic12 = CreateHarmonicTable(entities,12, QuantityCharacteristic.Normal, phase, 0.5, 1 - Parameters.Reports.CoeffNaplA.Value);
                    Parameters.Reports.CoeffNaplA.EvenHarmonics.Harmonic14 = CreateHarmonicTable(entities,14, QuantityCharacteristic.Normal, phase, 0.5, 1 - Parameters.Reports.CoeffNaplA.Value);
                    Parameters.Reports.CoeffNaplA.EvenHarmonics.Harmonic16 = CreateHarmonicTable(entities,16, QuantityCharacteristic.Normal, phase, 0.5, 1 - Parameters.Reports.CoeffNaplA.Value);
                    Parameters.Reports.CoeffNaplA.EvenHarmonics.Harmonic18 = CreateHarmonicTable(entities,18, QuantityCharacteristic.Normal, phase, 0.5, 1 - Parameters.Reports.CoeffNaplA.Value);
                    Parameters.Reports.CoeffNaplA.EvenHarmonics.Harmonic20 = CreateHarmonicTable(entities,20, QuantityCharacteristic.Normal, phase, 0.5, 1 - Parameters.Reports.CoeffNaplA.Value);
                    Parameters.Reports.CoeffNaplA.EvenHarmonics.Harmonic22 = CreateHarmonicTable(entities,22, QuantityCharacteristic.Normal, phase, 0.5, 1 - Parameters.Reports.CoeffNaplA.Value);
                    Parameters.Reports.CoeffNaplA.EvenHarmonics.Harmonic24 = CreateHarmonicTable(entities,24, QuantityCharacteristic.Normal, phase, 0.5, 1 - Parameters.Reports.CoeffNaplA.Value);

                    //2015+
                    if (Misc.IsLaterThan2015(Parameters.DateTimeTo))
                    {
                        // Even orders 26 to 50 follow the same date test, so the set of even
                        // orders always matches the odd orders built above.
                        Parameters.Reports.CoeffNaplA.EvenHarmonics.Harmonic26 = CreateHarmonicTable(entities,26, QuantityCharacteristic.Normal, phase, 2, 1 - Parameters.Reports.CoeffNaplA.Value);
                        Parameters.Reports.CoeffNaplA.EvenHarmonics.Harmonic28 = CreateHarmonicTable(entities,28, QuantityCharacteristic.Normal, phase, 1, 1 - Parameters.Reports.CoeffNaplA.Value);
                        Parameters.Reports.CoeffNaplA.EvenHarmonics.Harmonic30 = CreateHarmonicTable(entities,30, QuantityCharacteristic.Normal, phase, 0.5, 1 - Parameters.Reports.CoeffNaplA.Value);
                        Parameters.Reports.CoeffNaplA.EvenHarmonics.Harmonic32 = CreateHarmonicTable(entities,32, QuantityCharacteristic.Normal, phase, 0.5, 1 - Parameters.Reports.CoeffNaplA.Value);
                        Parameters.Reports.CoeffNaplA.EvenHarmonics.Harmonic34 = CreateHarmonicTable(entities,34, QuantityCharacteristic.Normal, phase, 0.5, 1 - Parameters.Reports.CoeffNaplA.Value);

                        Parameters.Reports.CoeffNaplA.EvenHarmonics.Harmonic36 = CreateHarmonicTable(entities,36, QuantityCharacteristic.Normal, phase, 0.5, 1 - Parameters.Reports.CoeffNaplA.Value);
                        Parameters.Reports.CoeffNaplA.EvenHarmonics.Harmonic38 = CreateHarmonicTable(entities,38, QuantityCharacteristic.Normal, phase, 0.5, 1 - Parameters.Reports.CoeffNaplA.Value);
                        Parameters.Reports.CoeffNaplA.EvenHarmonics.Harmonic40 = CreateHarmonicTable(entities,40, QuantityCharacteristic.Normal, phase, 0.5, 1 - Parameters.Reports.CoeffNaplA.Value);
                        Parameters.Reports.CoeffNaplA.EvenHarmonics.Harmonic42 = CreateHarmonicTable(entities,42, QuantityCharacteristic.Normal, phase, 0.5, 1 - Parameters.Reports.CoeffNaplA.Value);
                        Parameters.Reports.CoeffNaplA.EvenHarmonics.Harmonic44 = CreateHarmonicTable(entities,44, QuantityCharacteristic.Normal, phase, 0.5, 1 - Parameters.Reports.CoeffNaplA.Value);
                        Parameters.Reports.CoeffNaplA.EvenHarmonics.Harmonic46 = CreateHarmonicTable(entities,46, QuantityCharacteristic.Normal, phase, 0.5, 1 - Parameters.Reports.CoeffNaplA.Value);
                        Parameters.Reports.CoeffNaplA.EvenHarmonics.Harmonic48 = CreateHarmonicTable(entities,48, QuantityCharacteristic.Normal, phase, 0.5, 1 - Parameters.Reports.CoeffNaplA.Value);
                        Parameters.Reports.CoeffNaplA.EvenHarmonics.Harmonic50 = CreateHarmonicTable(entities,50, QuantityCharacteristic.Normal, phase, 0.5, 1 - Parameters.Reports.CoeffNaplA.Value);
                    }

                    // This key list is built once and reused for the diagrams of all three
                    // sections. That only works because every section builds the same set of
                    // orders.
                    List<KeyValuePair<double, double>> keyValuePairList = new List<KeyValuePair<double, double>>();
                    // The axis needs one key for each order 0 to 50 when the period qualifies for
                    // the extra orders, and 0 to 25 otherwise, so the keys match the highest order
                    // built above. That gives 51 or 26 entries, each with the value 100.0.
                    int am = Misc.IsLaterThan2015(Parameters.DateTimeTo) ? 51 : 26;
                    for (int i = 0; i < am; i++)
                    {
                        keyValuePairList.Add(new KeyValuePair<double, double>((double)i, 100.0));
                    }
                    // The diagram takes whatever has gathered in _harmonicsMeanList and
                    // _harmonicsMaxList since they were last reset. It must therefore come after
                    // all of this phase's tables and before the reset below.
                    List<KeyWithThreeValues> mbDlynPodkl = KeyWithThreeValues.FillDiagramsListPkDo(this, _harmonicsMeanList, _harmonicsMaxList, keyValuePairList);
                    // The template numbers for the three sections are consecutive, 70, 71 and 72,
                    // one per section in A, B, C order. Changing the order of the sections would
                    // save diagrams under the wrong entry.
                    AdBase.BuildDiagramKoefNGarmonika.Value(DbSupport.AddReport(this, SelectedTemplateFull.Template.Prepare(50 + 5 + 15), mbDlynPodkl));

                    // The lists are replaced right after they are saved. Without this, the next
                    // section's diagram would also hold this phase's points.
                    _harmonicsMeanList = new List<KeyValuePair<double, double>>();
                    _harmonicsMaxList = new List<KeyValuePair<double, double>>();

                    ExService.UpdateProgress(this, 33);

                    // A V380b connection builds only the first section. The C section is nested
                    // inside this block, so V380b skips both B and C, and progress jumps from 33
                    // straight to 100.
                    if (_physicalConnection != SettingPhysicalConnection.V380b)
                    {
                        if (Parameters != null && Parameters.ManualPodkl != null && Parameters.ManualPodkl.TreshKratkB != null
                          && Parameters.ManualPodkl.TreshKratkB.Count > 0
                          && !float.IsNaN(Parameters.ManualPodkl.TreshKratkB[0]))
                            Parameters.Reports.CoeffNaplB.Set((100 - Parameters.ManualPodkl.TreshKratkB[0]) / 100);
                        else
                            Parameters.Reports.CoeffNaplB.Set(0);

                        // The phase variable is reused, so it must be reassigned before this
                        // section's tables are built.
                        phase = _physicalConnection == SettingPhysicalConnection.V380a ? Phase.LineBC : Phase.PhaseB;
                        Parameters.Reports.CoeffNaplB.OddHarmonics.Harmonic1 = CreateHarmonicTable(entities,1, QuantityCharacteristic.Normal, phase, 5, 1 - Parameters.Reports.CoeffNaplB.Value);
                        Parameters.Reports.CoeffNaplB.OddHarmonics.Harmonic3 = CreateHarmonicTable(entities,3, QuantityCharacteristic.Normal, phase, 5, 1 - Parameters.Reports.CoeffNaplB.Value);
                        Parameters.Reports.CoeffNaplB.OddHarmonics.Harmonic5 = CreateHarmonicTable(entities,5, QuantityCharacteristic.Normal, phase, 6, 1 - Parameters.Reports.CoeffNaplB.Value);
                        Parameters.Reports.CoeffNaplB.OddHarmonics.Harmonic7 = CreateHarmonicTable(entities,7, QuantityCharacteristic.Normal, phase, 5, 1 - Parameters.Reports.CoeffNaplB.Value);
                        Parameters.Reports.CoeffNaplB.OddHarmonics.Harmonic9 = CreateHarmonicTable(entities,9, QuantityCharacteristic.Normal, phase, 1.5, 1 - Parameters.Reports.CoeffNaplB.Value);


                        Parameters.Reports.CoeffNaplB.OddHarmonics.Harmonic11 = CreateHarmonicTable(entities,11, QuantityCharacteristic.Normal, phase, 3.5, 1 - Parameters.Reports.CoeffNaplB.Value);
                        Parameters.Reports.CoeffNaplB.OddHarmonics.Harmonic13 = CreateHarmonicTable(entities,13, QuantityCharacteristic.Normal, phase, 3, 1 - Parameters.Reports.CoeffNaplB.Value);
                        Parameters.Reports.CoeffNaplB.OddHarmonics.Harmonic15 = CreateHarmonicTable(entities,15, QuantityCharacteristic.Normal, phase, 0.5, 1 - Parameters.Reports.CoeffNaplB.Value);
                        Parameters.Reports.CoeffNaplB.OddHarmonics.Harmonic17 = CreateHarmonicTable(entities,17, QuantityCharacteristic.Normal, phase, 2, 1 - Parameters.Reports.CoeffNaplB.Value);
                        Parameters.Reports.CoeffNaplB.OddHarmonics.Harmonic19 = CreateHarmonicTable(entities,19, QuantityCharacteristic.Normal, phase, 0.5, 1 - Parameters.Reports.CoeffNaplB.Value);


                        Parameters.Reports.CoeffNaplB.OddHarmonics.Harmonic21 = CreateHarmonicTable(entities,21, QuantityCharacteristic.Normal, phase, 0.5, 1 - Parameters.Reports.CoeffNaplB.Value);
                        Parameters.Reports.CoeffNaplB.OddHarmonics.Harmonic23 = CreateHarmonicTable(entities,23, QuantityCharacteristic.Normal, phase, 1.5, 1 - Parameters.Reports.CoeffNaplB.Value);
                        Parameters.Reports.CoeffNaplB.OddHarmonics.Harmonic25 = CreateHarmonicTable(entities,25, QuantityCharacteristic.Normal, phase, 1.5, 1 - Parameters.Reports.CoeffNaplB.Value);

                        // This check must match the one that sized keyValuePairList. Otherwise
                        // this section would fill more or fewer orders than the diagram axis
                        // holds.
                        if (Misc.IsLaterThan2015(Parameters.DateTimeTo))
                        {
                            Parameters.Reports.CoeffNaplB.OddHarmonics.Harmonic27 = CreateHarmonicTable(entities,27, QuantityCharacteristic.Normal, phase, 5, 1 - Parameters.Reports.CoeffNaplB.Value);
                            Parameters.Reports.CoeffNaplB.OddHarmonics.Harmonic29 = CreateHarmonicTable(entities,29, QuantityCharacteristic.Normal, phase, 6, 1 - Parameters.Reports.CoeffNaplB.Value);
                            Parameters.Reports.CoeffNaplB.OddHarmonics.Harmonic31 = CreateHarmonicTable(entities,31, QuantityCharacteristic.Normal, phase, 5, 1 - Parameters.Reports.CoeffNaplB.Value);
                            Parameters.Reports.CoeffNaplB.OddHarmonics.Harmonic33 = CreateHarmonicTable(entities,33, QuantityCharacteristic.Normal, phase, 1.5, 1 - Parameters.Reports.CoeffNaplB.Value);
                            Parameters.Reports.CoeffNaplB.OddHarmonics.Harmonic35 = CreateHarmonicTable(entities,35, QuantityCharacteristic.Normal, phase, 3.5, 1 - Parameters.Reports.CoeffNaplB.Value);
                            Parameters.Reports.CoeffNaplB.OddHarmonics.Harmonic37 = CreateHarmonicTable(entities,37, QuantityCharacteristic.Normal, phase, 3, 1 - Parameters.Reports.CoeffNaplB.Value);
                            Parameters.Reports.CoeffNaplB.OddHarmonics.Harmonic39 = CreateHarmonicTable(entities,39, QuantityCharacteristic.Normal, phase, 0.5, 1 - Parameters.Reports.CoeffNaplB.Value);
                            Parameters.Reports.CoeffNaplB.OddHarmonics.Harmonic41 = CreateHarmonicTable(entities,41, QuantityCharacteristic.Normal, phase, 2, 1 - Parameters.Reports.CoeffNaplB.Value);
                            Parameters.Reports.CoeffNaplB.OddHarmonics.Harmonic43 = CreateHarmonicTable(entities,43, QuantityCharacteristic.Normal, phase, 0.5, 1 - Parameters.Reports.CoeffNaplB.Value);
                            Parameters.Reports.CoeffNaplB.OddHarmonics.Harmonic45 = CreateHarmonicTable(entities,45, QuantityCharacteristic.Normal, phase, 0.5, 1 - Parameters.Reports.CoeffNaplB.Value);
                            Parameters.Reports.CoeffNaplB.OddHarmonics.Harmonic47 = CreateHarmonicTable(entities,47, QuantityCharacteristic.Normal, phase, 1.5, 1 - Parameters.Reports.CoeffNaplB.Value);
                            Parameters.Reports.CoeffNaplB.OddHarmonics.Harmonic49 = CreateHarmonicTable(entities,49, QuantityCharacteristic.Normal, phase, 1.5, 1 - Parameters.Reports.CoeffNaplB.Value);
                        }

                        Parameters.Reports.CoeffNaplB.EvenHarmonics.Harmonic2 = CreateHarmonicTable(entities,2, QuantityCharacteristic.Normal, phase, 2, 1 - Parameters.Reports.CoeffNaplB.Value);
                        Parameters.Reports.CoeffNaplB.EvenHarmonics.Harmonic4 = CreateHarmonicTable(entities,4, QuantityCharacteristic.Normal, phase, 1, 1 - Parameters.Reports.CoeffNaplB.Value);
                        Parameters.Reports.CoeffNaplB.EvenHarmonics.Harmonic6 = CreateHarmonicTable(entities,6, QuantityCharacteristic.Normal, phase, .5, 1 - Parameters.Reports.CoeffNaplB.Value);
                        Parameters.Reports.CoeffNaplB.EvenHarmonics.Harmonic8 = CreateHarmonicTable(entities,8, QuantityCharacteristic.Normal, phase, .5, 1 - Parameters.Reports.CoeffNaplB.Value);

                        Parameters.Reports.CoeffNaplB.EvenHarmonics.Harmonic10 = CreateHarmonicTable(entities,10, QuantityCharacteristic.Normal, phase, 0.5, 1 - Parameters.Reports.CoeffNaplB.Value);
                        Parameters.Reports.CoeffNaplB.EvenHarmonics.Harmonic12 = CreateHarmonicTable(entities,12, QuantityCharacteristic.Normal, phase, 0.5, 1 - Parameters.Reports.CoeffNaplB.Value);
                        Parameters.Reports.CoeffNaplB.EvenHarmonics.Harmonic14 = CreateHarmonicTable(entities,14, QuantityCharacteristic.Normal, phase, 0.5, 1 - Parameters.Reports.CoeffNaplB.Value);
                        Parameters.Reports.CoeffNaplB.EvenHarmonics.Harmonic16 = CreateHarmonicTable(entities,16, QuantityCharacteristic.Normal, phase, 0.5, 1 - Parameters.Reports.CoeffNaplB.Value);
                        Parameters.Reports.CoeffNaplB.EvenHarmonics.Harmonic18 = CreateHarmonicTable(entities,18, QuantityCharacteristic.Normal, phase, 0.5, 1 - Parameters.Reports.CoeffNaplB.Value);
                        Parameters.Reports.CoeffNaplB.EvenHarmonics.Harmonic20 = CreateHarmonicTable(entities,20, QuantityCharacteristic.Normal, phase, 0.5, 1 - Parameters.Reports.CoeffNaplB.Value);
                        Parameters.Reports.CoeffNaplB.EvenHarmonics.Harmonic22 = CreateHarmonicTable(entities,22, QuantityCharacteristic.Normal, phase, 0.5, 1 - Parameters.Reports.CoeffNaplB.Value);
                        Parameters.Reports.CoeffNaplB.EvenHarmonics.Harmonic24 = CreateHarmonicTable(entities,24, QuantityCharacteristic.Normal, phase, 0.5, 1 - Parameters.Reports.CoeffNaplB.Value);

                        if (Misc.IsLaterThan2015(Parameters.DateTimeTo))
                        {
                            Parameters.Reports.CoeffNaplB.EvenHarmonics.Harmonic26 = CreateHarmonicTable(entities,26, QuantityCharacteristic.Normal, phase, 2, 1 - Parameters.Reports.CoeffNaplB.Value);
                            Parameters.Reports.CoeffNaplB.EvenHarmonics.Harmonic28 = CreateHarmonicTable(entities,28, QuantityCharacteristic.Normal, phase, 1, 1 - Parameters.Reports.CoeffNaplB.Value);
                            Parameters.Reports.CoeffNaplB.EvenHarmonics.Harmonic30 = CreateHarmonicTable(entities,30, QuantityCharacteristic.Normal, phase, 0.5, 1 - Parameters.Reports.CoeffNaplB.Value);
                            Parameters.Reports.CoeffNaplB.EvenHarmonics.Harmonic32 = CreateHarmonicTable(entities,32, QuantityCharacteristic.Normal, phase, 0.5, 1 - Parameters.Reports.CoeffNaplB.Value);
                            Parameters.Reports.CoeffNaplB.EvenHarmonics.Harmonic34 = CreateHarmonicTable(entities,34, QuantityCharacteristic.Normal, phase, 0.5, 1 - Parameters.Reports.CoeffNaplB.Value);

                            Parameters.Reports.CoeffNaplB.EvenHarmonics.Harmonic36 = CreateHarmonicTable(entities,36, QuantityCharacteristic.Normal, phase, 0.5, 1 - Parameters.Reports.CoeffNaplB.Value);
                            Parameters.Reports.CoeffNaplB.EvenHarmonics.Harmonic38 = CreateHarmonicTable(entities,38, QuantityCharacteristic.Normal, phase, 0.5, 1 - Parameters.Reports.CoeffNaplB.Value);
                            Parameters.Reports.CoeffNaplB.EvenHarmonics.Harmonic40 = CreateHarmonicTable(entities,40, QuantityCharacteristic.Normal, phase, 0.5, 1 - Parameters.Reports.CoeffNaplB.Value);
                            Parameters.Reports.CoeffNaplB.EvenHarmonics.Harmonic42 = CreateHarmonicTable(entities,42, QuantityCharacteristic.Normal, phase, 0.5, 1 - Parameters.Reports.CoeffNaplB.Value);
                            Parameters.Reports.CoeffNaplB.EvenHarmonics.Harmonic44 = CreateHarmonicTable(entities,44, QuantityCharacteristic.Normal, phase, 0.5, 1 - Parameters.Reports.CoeffNaplB.Value);
                            Parameters.Reports.CoeffNaplB.EvenHarmonics.Harmonic46 = CreateHarmonicTable(entities,46, QuantityCharacteristic.Normal, phase, 0.5, 1 - Parameters.Reports.CoeffNaplB.Value);
                            Parameters.Reports.CoeffNaplB.EvenHarmonics.Harmonic48 = CreateHarmonicTable(entities,48, QuantityCharacteristic.Normal, phase, 0.5, 1 - Parameters.Reports.CoeffNaplB.Value);
                            Parameters.Reports.CoeffNaplB.EvenHarmonics.Harmonic50 = CreateHarmonicTable(entities,50, QuantityCharacteristic.Normal, phase, 0.5, 1 - Parameters.Reports.CoeffNaplB.Value);
                        }

                        List<KeyWithThreeValues> mbDlynPodkl2 = KeyWithThreeValues.FillDiagramsListPkDo(this, _harmonicsMeanList, _harmonicsMaxList, keyValuePairList);
                        // This is 71, the second of the three consecutive template numbers, and it
                        // belongs to this section only.
                        AdBase.BuildDiagramKoefNGarmonika.Value(DbSupport.AddReport(this, SelectedTemplateFull.Template.Prepare(51 + 5 + 15), mbDlynPodkl2));

                        _harmonicsMeanList = new List<KeyValuePair<double, double>>();
                        _harmonicsMaxList = new List<KeyValuePair<double, double>>();

                        ExService.UpdateProgress(this, 66);


                        // A V380c connection keeps phase B but skips C. Any other connection
                        // builds all three sections.
                        if (_physicalConnection != SettingPhysicalConnection.V380c/*6*/)
                        {
                            if (Parameters != null && Parameters.ManualPodkl != null && Parameters.ManualPodkl.TreshKratkC !=
                                null && Parameters.ManualPodkl.TreshKratkC.Count > 0
                                && !float.IsNaN(Parameters.ManualPodkl.TreshKratkC[0]))
                                Parameters.Reports.CoeffNaplC.Set((100 - Parameters.ManualPodkl.TreshKratkC[0]) / 100);
                            else
                                Parameters.Reports.CoeffNaplC.Set(0);

                            phase = _physicalConnection == SettingPhysicalConnection.V380a ? Phase.LineCA : Phase.PhaseC;
                            Parameters.Reports.CoeffNaplC.OddHarmonics.Harmonic1 = CreateHarmonicTable(entities,1, QuantityCharacteristic.Normal, phase, 5, 1 - Parameters.Reports.CoeffNaplC.Value);
                            Parameters.Reports.CoeffNaplC.OddHarmonics.Harmonic3 = CreateHarmonicTable(entities,3, QuantityCharacteristic.Normal, phase, 5, 1 - Parameters.Reports.CoeffNaplC.Value);
                            Parameters.Reports.CoeffNaplC.OddHarmonics.Harmonic5 = CreateHarmonicTable(entities,5, QuantityCharacteristic.Normal, phase, 6, 1 - Parameters.Reports.CoeffNaplC.Value);
                            Parameters.Reports.CoeffNaplC.OddHarmonics.Harmonic7 = CreateHarmonicTable(entities,7, QuantityCharacteristic.Normal, phase, 5, 1 - Parameters.Reports.CoeffNaplC.Value);
                            Parameters.Reports.CoeffNaplC.OddHarmonics.Harmonic9 = CreateHarmonicTable(entities,9, QuantityCharacteristic.Normal, phase, 1.5, 1 - Parameters.Reports.CoeffNaplC.Value);


                            Parameters.Reports.CoeffNaplC.OddHarmonics.Harmonic11 = CreateHarmonicTable(entities,11, QuantityCharacteristic.Normal, phase, 3.5, 1 - Parameters.Reports.CoeffNaplC.Value);
                            Parameters.Reports.CoeffNaplC.OddHarmonics.Harmonic13 = CreateHarmonicTable(entities,13, QuantityCharacteristic.Normal, phase, 3, 1 - Parameters.Reports.CoeffNaplC.Value);
                            Parameters.Reports.CoeffNaplC.OddHarmonics.Harmonic15 = CreateHarmonicTable(entities,15, QuantityCharacteristic.Normal, phase, 0.5, 1 - Parameters.Reports.CoeffNaplC.Value);
                            Parameters.Reports.CoeffNaplC.OddHarmonics.Harmonic17 = CreateHarmonicTable(entities,17, QuantityCharacteristic.Normal, phase, 2, 1 - Parameters.Reports.CoeffNaplC.Value);
                            Parameters.Reports.CoeffNaplC.OddHarmonics.Harmonic19 = CreateHarmonicTable(entities,19, QuantityCharacteristic.Normal, phase, 0.5, 1 - Parameters.Reports.CoeffNaplC.Value);


                            Parameters.Reports.CoeffNaplC.OddHarmonics.Harmonic21 = CreateHarmonicTable(entities,21, QuantityCharacteristic.Normal, phase, 0.5, 1 - Parameters.Reports.CoeffNaplC.Value);
                            Parameters.Reports.CoeffNaplC.OddHarmonics.Harmonic23 = CreateHarmonicTable(entities,23, QuantityCharacteristic.Normal, phase, 1.5, 1 - Parameters.Reports.CoeffNaplC.Value);
                            Parameters.Reports.CoeffNaplC.OddHarmonics.Harmonic25 = CreateHarmonicTable(entities,25, QuantityCharacteristic.Normal, phase, 1.5, 1 - Parameters.Reports.CoeffNaplC.Value);

                            if (Misc.IsLaterThan2015(Parameters.DateTimeTo))
                            {
                                Parameters.Reports.CoeffNaplC.OddHarmonics.Harmonic27 = CreateHarmonicTable(entities,27, QuantityCharacteristic.Normal, phase, 5, 1 - Parameters.Reports.CoeffNaplC.Value);
                                Parameters.Reports.CoeffNaplC.OddHarmonics.Harmonic29 = CreateHarmonicTable(entities,29, QuantityCharacteristic.Normal, phase, 6, 1 - Parameters.Reports.CoeffNaplC.Value);
                                Parameters.Reports.CoeffNaplC.OddHarmonics.Harmonic31 = CreateHarmonicTable(entities,31, QuantityCharacteristic.Normal, phase, 5, 1 - Parameters.Reports.CoeffNaplC.Value);
                                Parameters.Reports.CoeffNaplC.OddHarmonics.Harmonic33 = CreateHarmonicTable(entities,33, QuantityCharacteristic.Normal, phase, 1.5, 1 - Parameters.Reports.CoeffNaplC.Value);
                                Parameters.Reports.CoeffNaplC.OddHarmonics.Harmonic35 = CreateHarmonicTable(entities,35, QuantityCharacteristic.Normal, phase, 3.5, 1 - Parameters.Reports.CoeffNaplC.Value);
                                Parameters.Reports.CoeffNaplC.OddHarmonics.Harmonic37 = CreateHarmonicTable(entities,37, QuantityCharacteristic.Normal, phase, 3, 1 - Parameters.Reports.CoeffNaplC.Value);
                                Parameters.Reports.CoeffNaplC.OddHarmonics.Harmonic39 = CreateHarmonicTable(entities,39, QuantityCharacteristic.Normal, phase, 0.5, 1 - Parameters.Reports.CoeffNaplC.Value);
                                Parameters.Reports.CoeffNaplC.OddHarmonics.Harmonic41 = CreateHarmonicTable(entities,41, QuantityCharacteristic.Normal, phase, 2, 1 - Parameters.Reports.CoeffNaplC.Value);
                                Parameters.Reports.CoeffNaplC.OddHarmonics.Harmonic43 = CreateHarmonicTable(entities,43, QuantityCharacteristic.Normal, phase, 0.5, 1 - Parameters.Reports.CoeffNaplC.Value);
                                Parameters.Reports.CoeffNaplC.OddHarmonics.Harmonic45 = CreateHarmonicTable(entities,45, QuantityCharacteristic.Normal, phase, 0.5, 1 - Parameters.Reports.CoeffNaplC.Value);
                                Parameters.Reports.CoeffNaplC.OddHarmonics.Harmonic47 = CreateHarmonicTable(entities,47, QuantityCharacteristic.Normal, phase, 1.5, 1 - Parameters.Reports.CoeffNaplC.Value);
                                Parameters.Reports.CoeffNaplC.OddHarmonics.Harmonic49 = CreateHarmonicTable(entities,49, QuantityCharacteristic.Normal, phase, 1.5, 1 - Parameters.Reports.CoeffNaplC.Value);
                            }

                            Parameters.Reports.CoeffNaplC.EvenHarmonics.Harmonic2 = CreateHarmonicTable(entities,2, QuantityCharacteristic.Normal, phase, 2, 1 - Parameters.Reports.CoeffNaplC.Value);
                            Parameters.Reports.CoeffNaplC.EvenHarmonics.Harmonic4 = CreateHarmonicTable(entities,4, QuantityCharacteristic.Normal, phase, 1, 1 - Parameters.Reports.CoeffNaplC.Value);
                            Parameters.Reports.CoeffNaplC.EvenHarmonics.Harmonic6 = CreateHarmonicTable(entities,6, QuantityCharacteristic.Normal, phase, .5, 1 - Parameters.Reports.CoeffNaplC.Value);
                            Parameters.Reports.CoeffNaplC.EvenHarmonics.Harmonic8 = CreateHarmonicTable(entities,8, QuantityCharacteristic.Normal, phase, .5, 1 - Parameters.Reports.CoeffNaplC.Value);

                            Parameters.Reports.CoeffNaplC.EvenHarmonics.Harmonic10 = CreateHarmonicTable(entities,10, QuantityCharacteristic.Normal, phase, 0.5, 1 - Parameters.Reports.CoeffNaplC.Value);
                            Parameters.Reports.CoeffNaplC.EvenHarmonics.Harmonic12 = CreateHarmonicTable(entities,12, QuantityCharacteristic.Normal, phase, 0.5, 1 - Parameters.Reports.CoeffNaplC.Value);
                            Parameters.Reports.CoeffNaplC.EvenHarmonics.Harmonic14 = CreateHarmonicTable(entities,14, QuantityCharacteristic.Normal, phase, 0.5, 1 - Parameters.Reports.CoeffNaplC.Value);
                            Parameters.Reports.CoeffNaplC.EvenHarmonics.Harmonic16 = CreateHarmonicTable(entities,16, QuantityCharacteristic.Normal, phase, 0.5, 1 - Parameters.Reports.CoeffNaplC.Value);
                            Parameters.Reports.CoeffNaplC.EvenHarmonics.Harmonic18 = CreateHarmonicTable(entities,18, QuantityCharacteristic.Normal, phase, 0.5, 1 - Parameters.Reports.CoeffNaplC.Value);
                            Parameters.Reports.CoeffNaplC.EvenHarmonics.Harmonic20 = CreateHarmonicTable(entities,20, QuantityCharacteristic.Normal, phase, 0.5, 1 - Parameters.Reports.CoeffNaplC.Value);
                            Parameters.Reports.CoeffNaplC.EvenHarmonics.Harmonic22 = CreateHarmonicTable(entities,22, QuantityCharacteristic.Normal, phase, 0.5, 1 - Parameters.Reports.CoeffNaplC.Value);
                            Parameters.Reports.CoeffNaplC.EvenHarmonics.Harmonic24 = CreateHarmonicTable(entities,24, QuantityCharacteristic.Normal, phase, 0.5, 1 - Parameters.Reports.CoeffNaplC.Value);

                            if (Misc.IsLaterThan2015(Parameters.DateTimeTo))
                            {
                                Parameters.Reports.CoeffNaplC.EvenHarmonics.Harmonic26 = CreateHarmonicTable(entities,26, QuantityCharacteristic.Normal, phase, 2, 1 - Parameters.Reports.CoeffNaplC.Value);
                                Parameters.Reports.CoeffNaplC.EvenHarmonics.Harmonic28 = CreateHarmonicTable(entities,28, QuantityCharacteristic.Normal, phase, 1, 1 - Parameters.Reports.CoeffNaplC.Value);
                                Parameters.Reports.CoeffNaplC.EvenHarmonics.Harmonic30 = CreateHarmonicTable(entities,30, QuantityCharacteristic.Normal, phase, 0.5, 1 - Parameters.Reports.CoeffNaplC.Value);
                                Parameters.Reports.CoeffNaplC.EvenHarmonics.Harmonic32 = CreateHarmonicTable(entities,32, QuantityCharacteristic.Normal, phase, 0.5, 1 - Parameters.Reports.CoeffNaplC.Value);
                                Parameters.Reports.CoeffNaplC.EvenHarmonics.Harmonic34 = CreateHarmonicTable(entities,34, QuantityCharacteristic.Normal, phase, 0.5, 1 - Parameters.Reports.CoeffNaplC.Value);

                                Parameters.Reports.CoeffNaplC.EvenHarmonics.Harmonic36 = CreateHarmonicTable(entities,36, QuantityCharacteristic.Normal, phase, 0.5, 1 - Parameters.Reports.CoeffNaplC.Value);
                                Parameters.Reports.CoeffNaplC.EvenHarmonics.Harmonic38 = CreateHarmonicTable(entities,38, QuantityCharacteristic.Normal, phase, 0.5, 1 - Parameters.Reports.CoeffNaplC.Value);
                                Parameters.Reports.CoeffNaplC.EvenHarmonics.Harmonic40 = CreateHarmonicTable(entities,40, QuantityCharacteristic.Normal, phase, 0.5, 1 - Parameters.Reports.CoeffNaplC.Value);
                                Parameters.Reports.CoeffNaplC.EvenHarmonics.Harmonic42 = CreateHarmonicTable(entities,42, QuantityCharacteristic.Normal, phase, 0.5, 1 - Parameters.Reports.CoeffNaplC.Value);
                                Parameters.Reports.CoeffNaplC.EvenHarmonics.Harmonic44 = CreateHarmonicTable(entities,44, QuantityCharacteristic.Normal, phase, 0.5, 1 - Parameters.Reports.CoeffNaplC.Value);
                                Parameters.Reports.CoeffNaplC.EvenHarmonics.Harmonic46 = CreateHarmonicTable(entities,46, QuantityCharacteristic.Normal, phase, 0.5, 1 - Parameters.Reports.CoeffNaplC.Value);
                                Parameters.Reports.CoeffNaplC.EvenHarmonics.Harmonic48 = CreateHarmonicTable(entities,48, QuantityCharacteristic.Normal, phase, 0.5, 1 - Parameters.Reports.CoeffNaplC.Value);
                                Parameters.Reports.CoeffNaplC.EvenHarmonics.Harmonic50 = CreateHarmonicTable(entities,50, QuantityCharacteristic.Normal, phase, 0.5, 1 - Parameters.Reports.CoeffNaplC.Value);
                            }

                            List<KeyWithThreeValues> mbDlynPodkl3 = KeyWithThreeValues.FillDiagramsListPkDo(this, _harmonicsMeanList, _harmonicsMaxList, keyValuePairList);
                            // This is 72, the third template number, used only when the C section
                            // is built.
                            AdBase.BuildDiagramKoefNGarmonika.Value(DbSupport.AddReport(this, SelectedTemplateFull.Template.Prepare(52 + 5 + 15), mbDlynPodkl3));

                            _harmonicsMeanList = new List<KeyValuePair<double, double>>();
                            _harmonicsMaxList = new List<KeyValuePair<double, double>>();
                        }
                    }
                }
                finally
                {
                    // The context is disposed before the exception reaches the outer catch. Any
                    // failure therefore still releases the context, and the method then returns
                    // false.
                    if (entities != null)
                        entities.Dispose();
                }

                // This step is reached only when every built section succeeded. If an exception
                // occurs, progress stays at the last step reached.
                ExService.UpdateProgress(this, 100);

                return true;
            }
            catch (Exception e)
            {
                // An error goes to the event aggregator when one exists. Otherwise the error is
                // appended to _errorBuilder, so a failure is never rethrown to the caller.
                if (eventAggregator != null)
                    eventAggregator.WriteError(Misc.GetCurrentMethodName(), e);
                else
                    _errorBuilder.Append(Misc.GetCurrentMethodName() + ": Ошибка при создании гармоник " + e.GetPrivateMessage());
                // A false result means some sections may already have been saved through
                // DbSupport.AddReport before the failure. Those saved entries are not removed.
                return false;
            }
        }
    }
}
