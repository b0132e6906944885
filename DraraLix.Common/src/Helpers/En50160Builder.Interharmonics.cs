/*
 * Builds the interharmonic results for up to three measurement channels from the database and adds
 * one distribution table per channel to DataTables. For each channel it turns that channel's first
 * scale setting into a Reduction and assigns every odd and even order slot by calling
 * GetHarmonicData with a per-order constant and a scale factor. The extended device flag decides
 * whether orders above 25 are filled in. After each channel, the shared _interharmonicsMeanList
 * and _interharmonicsMaxList fields go through MoveListIfNull into the table and are then replaced
 * by fresh lists. The physical connection decides whether one, two or three channels are
 * processed, and progress is reported in steps along the way.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Linq;
using App.Markers;
using DraraLix.Common.Classes;
using DraraLix.DataLayer;
using DraraLix.DataLayer.EfClasses;
using DraraLix.DataLayer.Helpers;

namespace DraraLix.Common.Helpers {
	public partial class En50160Builder {
		/// <summary>
		/// Returns true once every applicable channel has been processed and false if any exception
		/// is thrown. Channels are handled strictly in the order 1, 2, 3, and each one adds its
		/// table before the next begins, so the table order in DataTables follows the channel
		/// order. GetHarmonicData, MoveListIfNull and CreateDataTableDistribution do the querying
		/// and table building, while this method only sequences them per channel.
		/// </summary>
		private bool BuildInterharmonics() {
			// The try block wraps the database context as well as all table building, so a failure
			// at any channel ends in the catch block below and returns false.
			try {
				// Progress starts at 0 before any query runs, and later steps report 33, 66 and
				// 100.
				OnTaskProgressChanged(new ProgressChangedEventArgs(0, null));
				// One context serves every GetHarmonicData call for all channels. The using block
				// disposes it when the channels are done, and also when an exception leaves the
				// block early.
				using (DraraLixDbContext _context = new DraraLixDbContext()) {
					// phaseResult points at the channel 1 object inside Model, so every assignment
					// below writes straight into the model rather than into a copy. The same
					// variable is later pointed at channels 2 and 3.
					var phaseResult = Model.Interharmonics.Channel1Data;
					// Reduction comes from the first L1 scale entry as a fraction of 100. For
					// example, a scale of 95 gives (100 - 95) / 100 = 0.05. A missing or empty
					// list, or a NaN first entry, gives 0 instead.
					if ((Model != null) && (Model.Settings != null) && (Model.Settings.ScalesL1 != null) && (Model.Settings.ScalesL1.Count > 0) && !float.IsNaN(Model.Settings.ScalesL1[0]))
						phaseResult.Reduction = (100f - Model.Settings.ScalesL1[0]) / 100f;
					else
						phaseResult.Reduction = 0;

					// Delta wiring uses the AB, BC and CA phase values for channels 1 to 3, while
					// every other connection uses AN, BN and CN. Channel 2 and channel 3 repeat
					// this choice further down.
					Phase phase = Phase.AN;
					if (_physicalConnection == SettingPhysicalConnection.DeltaThreeVoltagesThreeCurrents)
						phase = Phase.AB;

					// Each call passes the order number, the interharmonic RMS characteristic, the
					// chosen phase, a per-order constant and the factor 1 - Reduction. The factor
					// equals the scale divided by 100: a scale of 95 gives 1 - 0.05 = 0.95, and
					// with no usable scale the factor is 1. The returned value replaces whatever
					// the slot held before.
					phaseResult.OddHarminics.Harmonic1 = GetHarmonicData(_context, 1, QuantityCharacteristic.InterharmonicRMS, phase, 1.5, 1 - phaseResult.Reduction);
					phaseResult.OddHarminics.Harmonic3 = GetHarmonicData(_context, 3, QuantityCharacteristic.InterharmonicRMS, phase, 5, 1 - phaseResult.Reduction);
					phaseResult.OddHarminics.Harmonic5 = GetHarmonicData(_context, 5, QuantityCharacteristic.InterharmonicRMS, phase, 6, 1 - phaseResult.Reduction);
					phaseResult.OddHarminics.Harmonic7 = GetHarmonicData(_context, 7, QuantityCharacteristic.InterharmonicRMS, phase, 5, 1 - phaseResult.Reduction);
					phaseResult.OddHarminics.Harmonic9 = GetHarmonicData(_context, 9, QuantityCharacteristic.InterharmonicRMS, phase, 1.5, 1 - phaseResult.Reduction);
					phaseResult.OddHarminics.Harmonic11 = GetHarmonicData(_context, 11, QuantityCharacteristic.InterharmonicRMS, phase, 3.5, 1 - phaseResult.Reduction);
					phaseResult.OddHarminics.Harmonic13 = GetHarmonicData(_context, 13, QuantityCharacteristic.InterharmonicRMS, phase, 3, 1 - phaseResult.Reduction);
					phaseResult.OddHarminics.Harmonic15 = GetHarmonicData(_context, 15, QuantityCharacteristic.InterharmonicRMS, phase, 0.5, 1 - phaseResult.Reduction);
					phaseResult.OddHarminics.Harmonic17 = GetHarmonicData(_context, 17, QuantityCharacteristic.InterharmonicRMS, phase, 2, 1 - phaseResult.Reduction);
					phaseResult.OddHarminics.Harmonic19 = GetHarmonicData(_context, 19, QuantityCharacteristic.InterharmonicRMS, phase, 0.5, 1 - phaseResult.Reduction);
					phaseResult.OddHarminics.Harmonic21 = GetHarmonicData(_context, 21, QuantityCharacteristic.InterharmonicRMS, phase, 0.5, 1 - phaseResult.Reduction);
					phaseResult.OddHarminics.Harmonic23 = GetHarmonicData(_context, 23, QuantityCharacteristic.InterharmonicRMS, phase, 1.5, 1 - phaseResult.Reduction);
					phaseResult.OddHarminics.Harmonic25 = GetHarmonicData(_context, 25, QuantityCharacteristic.InterharmonicRMS, phase, 1.5, 1 - phaseResult.Reduction);

					// Orders 27 to 49 are assigned only for extended devices; otherwise this
					// method leaves those slots untouched. Each constant here repeats the one used
					// 24 orders lower, so 27 uses 5 like 3, 29 uses 6 like 5, and 49 uses 1.5 like
					// 25.
					if (Model.DeviceInformation.IsExtended) {
						phaseResult.OddHarminics.Harmonic27 = GetHarmonicData(_context, 27, QuantityCharacteristic.InterharmonicRMS, phase, 5, 1 - phaseResult.Reduction);
						phaseResult.OddHarminics.Harmonic29 = GetHarmonicData(_context, 29, QuantityCharacteristic.InterharmonicRMS, phase, 6, 1 - phaseResult.Reduction);
						phaseResult.OddHarminics.Harmonic31 = GetHarmonicData(_context, 31, QuantityCharacteristic.InterharmonicRMS, phase, 5, 1 - phaseResult.Reduction);
						phaseResult.OddHarminics.Harmonic33 = GetHarmonicData(_context, 33, QuantityCharacteristic.InterharmonicRMS, phase, 1.5, 1 - phaseResult.Reduction);
						phaseResult.OddHarminics.Harmonic35 = GetHarmonicData(_context, 35, QuantityCharacteristic.InterharmonicRMS, phase, 3.5, 1 - phaseResult.Reduction);
						phaseResult.OddHarminics.Harmonic37 = GetHarmonicData(_context, 37, QuantityCharacteristic.InterharmonicRMS, phase, 3, 1 - phaseResult.Reduction);
						phaseResult.OddHarminics.Harmonic39 = GetHarmonicData(_context, 39, QuantityCharacteristic.InterharmonicRMS, phase, 0.5, 1 - phaseResult.Reduction);
						phaseResult.OddHarminics.Harmonic41 = GetHarmonicData(_context, 41, QuantityCharacteristic.InterharmonicRMS, phase, 2, 1 - phaseResult.Reduction);
						phaseResult.OddHarminics.Harmonic43 = GetHarmonicData(_context, 43, QuantityCharacteristic.InterharmonicRMS, phase, 0.5, 1 - phaseResult.Reduction);
						phaseResult.OddHarminics.Harmonic45 = GetHarmonicData(_context, 45, QuantityCharacteristic.InterharmonicRMS, phase, 0.5, 1 - phaseResult.Reduction);
						phaseResult.OddHarminics.Harmonic47 = GetHarmonicData(_context, 47, QuantityCharacteristic.InterharmonicRMS, phase, 1.5, 1 - phaseResult.Reduction);
						phaseResult.OddHarminics.Harmonic49 = GetHarmonicData(_context, 49, QuantityCharacteristic.InterharmonicRMS, phase, 1.5, 1 - phaseResult.Reduction);
					}

					// Even orders follow the same call shape as the odd ones. Order 2 uses 2,
					// order 4 uses 1, and orders 6 to 24 all use 0.5.
					phaseResult.EvenHarmonics.Harmonic2 = GetHarmonicData(_context, 2, QuantityCharacteristic.InterharmonicRMS, phase, 2, 1 - phaseResult.Reduction);
					phaseResult.EvenHarmonics.Harmonic4 = GetHarmonicData(_context, 4, QuantityCharacteristic.InterharmonicRMS, phase, 1, 1 - phaseResult.Reduction);
					phaseResult.EvenHarmonics.Harmonic6 = GetHarmonicData(_context, 6, QuantityCharacteristic.InterharmonicRMS, phase, 0.5, 1 - phaseResult.Reduction);
					phaseResult.EvenHarmonics.Harmonic8 = GetHarmonicData(_context, 8, QuantityCharacteristic.InterharmonicRMS, phase, 0.5, 1 - phaseResult.Reduction);
					phaseResult.EvenHarmonics.Harmonic10 = GetHarmonicData(_context, 10, QuantityCharacteristic.InterharmonicRMS, phase, 0.5, 1 - phaseResult.Reduction);
					phaseResult.EvenHarmonics.Harmonic12 = GetHarmonicData(_context, 12, QuantityCharacteristic.InterharmonicRMS, phase, 0.5, 1 - phaseResult.Reduction);
					phaseResult.EvenHarmonics.Harmonic14 = GetHarmonicData(_context, 14, QuantityCharacteristic.InterharmonicRMS, phase, 0.5, 1 - phaseResult.Reduction);
					phaseResult.EvenHarmonics.Harmonic16 = GetHarmonicData(_context, 16, QuantityCharacteristic.InterharmonicRMS, phase, 0.5, 1 - phaseResult.Reduction);
					phaseResult.EvenHarmonics.Harmonic18 = GetHarmonicData(_context, 18, QuantityCharacteristic.InterharmonicRMS, phase, 0.5, 1 - phaseResult.Reduction);
					phaseResult.EvenHarmonics.Harmonic20 = GetHarmonicData(_context, 20, QuantityCharacteristic.InterharmonicRMS, phase, 0.5, 1 - phaseResult.Reduction);
					phaseResult.EvenHarmonics.Harmonic22 = GetHarmonicData(_context, 22, QuantityCharacteristic.InterharmonicRMS, phase, 0.5, 1 - phaseResult.Reduction);
					phaseResult.EvenHarmonics.Harmonic24 = GetHarmonicData(_context, 24, QuantityCharacteristic.InterharmonicRMS, phase, 0.5, 1 - phaseResult.Reduction);

					// Extended even orders repeat the pattern 24 orders up: 26 uses 2, 28 uses 1,
					// and 30 to 50 use 0.5. Slots 26 to 50 are only written when IsExtended is
					// true.
					if (Model.DeviceInformation.IsExtended) {
						phaseResult.EvenHarmonics.Harmonic26 = GetHarmonicData(_context, 26, QuantityCharacteristic.InterharmonicRMS, phase, 2, 1 - phaseResult.Reduction);
						phaseResult.EvenHarmonics.Harmonic28 = GetHarmonicData(_context, 28, QuantityCharacteristic.InterharmonicRMS, phase, 1, 1 - phaseResult.Reduction);
						phaseResult.EvenHarmonics.Harmonic30 = GetHarmonicData(_context, 30, QuantityCharacteristic.InterharmonicRMS, phase, 0.5, 1 - phaseResult.Reduction);
						phaseResult.EvenHarmonics.Harmonic32 = GetHarmonicData(_context, 32, QuantityCharacteristic.InterharmonicRMS, phase, 0.5, 1 - phaseResult.Reduction);
						phaseResult.EvenHarmonics.Harmonic34 = GetHarmonicData(_context, 34, QuantityCharacteristic.InterharmonicRMS, phase, 0.5, 1 - phaseResult.Reduction);
						phaseResult.EvenHarmonics.Harmonic36 = GetHarmonicData(_context, 36, QuantityCharacteristic.InterharmonicRMS, phase, 0.5, 1 - phaseResult.Reduction);
						phaseResult.EvenHarmonics.Harmonic38 = GetHarmonicData(_context, 38, QuantityCharacteristic.InterharmonicRMS, phase, 0.5, 1 - phaseResult.Reduction);
						phaseResult.EvenHarmonics.Harmonic40 = GetHarmonicData(_context, 40, QuantityCharacteristic.InterharmonicRMS, phase, 0.5, 1 - phaseResult.Reduction);
						phaseResult.EvenHarmonics.Harmonic42 = GetHarmonicData(_context, 42, QuantityCharacteristic.InterharmonicRMS, phase, 0.5, 1 - phaseResult.Reduction);
						phaseResult.EvenHarmonics.Harmonic44 = GetHarmonicData(_context, 44, QuantityCharacteristic.InterharmonicRMS, phase, 0.5, 1 - phaseResult.Reduction);
						phaseResult.EvenHarmonics.Harmonic46 = GetHarmonicData(_context, 46, QuantityCharacteristic.InterharmonicRMS, phase, 0.5, 1 - phaseResult.Reduction);
						phaseResult.EvenHarmonics.Harmonic48 = GetHarmonicData(_context, 48, QuantityCharacteristic.InterharmonicRMS, phase, 0.5, 1 - phaseResult.Reduction);
						phaseResult.EvenHarmonics.Harmonic50 = GetHarmonicData(_context, 50, QuantityCharacteristic.InterharmonicRMS, phase, 0.5, 1 - phaseResult.Reduction);
					}

					// A list of key/value pairs whose keys run from 0 upward and whose values are
					// all 100. It is built once and passed unchanged to MoveListIfNull for every
					// channel.
					var meanEmptyList = new List<KeyValuePair<double, double>>();

					// The count covers keys 0 through the highest order assigned above: 26 entries
					// give keys 0 to 25 for a standard device, and 51 entries give keys 0 to 50
					// for an extended one.
					int iterationCount = (Model.DeviceInformation.IsExtended) ? 51 : 26;

					for (var j = 0; j < iterationCount; j++)
						meanEmptyList.Add(new KeyValuePair<double, double>(j, 100));

					// Combines the current mean and max lists with meanEmptyList into one list of
					// KeyWithThreeValues. Because the two fields are reset after every channel,
					// this call sees only entries added to them since the previous reset.
					List<KeyWithThreeValues> moveUp = MoveListIfNull( _interharmonicsMeanList, _interharmonicsMaxList, meanEmptyList);

					// Adds channel 1's distribution table under a title from the message catalog.
					// Later channels add their own tables after this one.
					DataTables.Tables.Add(CreateDataTableDistribution(MessageCatalog.GetMessage(1806), moveUp, 0, 0, 0, 0));

					// New lists replace the fields here so that the next channel's table is not
					// built from channel 1's entries.
					_interharmonicsMeanList = new List<KeyValuePair<double, double>>();
					_interharmonicsMaxList = new List<KeyValuePair<double, double>>();

					// Progress reaches 33 after the first channel. For a single-phase connection
					// the next report is 100, because the remaining channels are skipped.
					OnTaskProgressChanged(new ProgressChangedEventArgs(33, null));

					// A single-phase connection stops after channel 1. Every other connection goes
					// on to at least channel 2.
					if (_physicalConnection != SettingPhysicalConnection.SinglePhase) {
						// Channel 2 repeats channel 1's steps exactly, but uses the L2 scale list
						// and writes into Channel2Data. Any change to the per-order constants has
						// to be made in all three channel blocks to keep them consistent.
						phaseResult = Model.Interharmonics.Channel2Data;
						if ((Model != null) && (Model.Settings != null) && (Model.Settings.ScalesL2 != null) && (Model.Settings.ScalesL2.Count > 0) && !float.IsNaN(Model.Settings.ScalesL2[0]))
							phaseResult.Reduction = (100f - Model.Settings.ScalesL2[0]) / 100f;
						else
							phaseResult.Reduction = 0;

						// Uses BN for most connections and BC only for delta wiring, which matches
						// the choice made for channel 1.
						phase =
							(_physicalConnection != SettingPhysicalConnection.DeltaThreeVoltagesThreeCurrents) ?
								Phase.BN :
								Phase.BC;

						// These per-order constants are identical to channel 1's, but the factor
						// now comes from the L2 Reduction just computed.
						phaseResult.OddHarminics.Harmonic1 = GetHarmonicData(_context, 1, QuantityCharacteristic.InterharmonicRMS, phase, 1.5, 1 - phaseResult.Reduction);
						phaseResult.OddHarminics.Harmonic3 = GetHarmonicData(_context, 3, QuantityCharacteristic.InterharmonicRMS, phase, 5, 1 - phaseResult.Reduction);
						phaseResult.OddHarminics.Harmonic5 = GetHarmonicData(_context, 5, QuantityCharacteristic.InterharmonicRMS, phase, 6, 1 - phaseResult.Reduction);
						phaseResult.OddHarminics.Harmonic7 = GetHarmonicData(_context, 7, QuantityCharacteristic.InterharmonicRMS, phase, 5, 1 - phaseResult.Reduction);
						phaseResult.OddHarminics.Harmonic9 = GetHarmonicData(_context, 9, QuantityCharacteristic.InterharmonicRMS, phase, 1.5, 1 - phaseResult.Reduction);
						phaseResult.OddHarminics.Harmonic11 = GetHarmonicData(_context, 11, QuantityCharacteristic.InterharmonicRMS, phase, 3.5, 1 - phaseResult.Reduction);
						phaseResult.OddHarminics.Harmonic13 = GetHarmonicData(_context, 13, QuantityCharacteristic.InterharmonicRMS, phase, 3, 1 - phaseResult.Reduction);
						phaseResult.OddHarminics.Harmonic15 = GetHarmonicData(_context, 15, QuantityCharacteristic.InterharmonicRMS, phase, 0.5, 1 - phaseResult.Reduction);
						phaseResult.OddHarminics.Harmonic17 = GetHarmonicData(_context, 17, QuantityCharacteristic.InterharmonicRMS, phase, 2, 1 - phaseResult.Reduction);
						phaseResult.OddHarminics.Harmonic19 = GetHarmonicData(_context, 19, QuantityCharacteristic.InterharmonicRMS, phase, 0.5, 1 - phaseResult.Reduction);
						phaseResult.OddHarminics.Harmonic21 = GetHarmonicData(_context, 21, QuantityCharacteristic.InterharmonicRMS, phase, 0.5, 1 - phaseResult.Reduction);
						phaseResult.OddHarminics.Harmonic23 = GetHarmonicData(_context, 23, QuantityCharacteristic.InterharmonicRMS, phase, 1.5, 1 - phaseResult.Reduction);
						phaseResult.OddHarminics.Harmonic25 = GetHarmonicData(_context, 25, QuantityCharacteristic.InterharmonicRMS, phase, 1.5, 1 - phaseResult.Reduction);

						if (Model.DeviceInformation.IsExtended) {
							phaseResult.OddHarminics.Harmonic27 = GetHarmonicData(_context, 27, QuantityCharacteristic.InterharmonicRMS, phase, 5, 1 - phaseResult.Reduction);
							phaseResult.OddHarminics.Harmonic29 = GetHarmonicData(_context, 29, QuantityCharacteristic.InterharmonicRMS, phase, 6, 1 - phaseResult.Reduction);
							phaseResult.OddHarminics.Harmonic31 = GetHarmonicData(_context, 31, QuantityCharacteristic.InterharmonicRMS, phase, 5, 1 - phaseResult.Reduction);
							phaseResult.OddHarminics.Harmonic33 = GetHarmonicData(_context, 33, QuantityCharacteristic.InterharmonicRMS, phase, 1.5, 1 - phaseResult.Reduction);
							phaseResult.OddHarminics.Harmonic35 = GetHarmonicData(_context, 35, QuantityCharacteristic.InterharmonicRMS, phase, 3.5, 1 - phaseResult.Reduction);
							phaseResult.OddHarminics.Harmonic37 = GetHarmonicData(_context, 37, QuantityCharacteristic.InterharmonicRMS, phase, 3, 1 - phaseResult.Reduction);
							phaseResult.OddHarminics.Harmonic39 = GetHarmonicData(_context, 39, QuantityCharacteristic.InterharmonicRMS, phase, 0.5, 1 - phaseResult.Reduction);
							phaseResult.OddHarminics.Harmonic41 = GetHarmonicData(_context, 41, QuantityCharacteristic.InterharmonicRMS, phase, 2, 1 - phaseResult.Reduction);
							phaseResult.OddHarminics.Harmonic43 = GetHarmonicData(_context, 43, QuantityCharacteristic.InterharmonicRMS, phase, 0.5, 1 - phaseResult.Reduction);
							phaseResult.OddHarminics.Harmonic45 = GetHarmonicData(_context, 45, QuantityCharacteristic.InterharmonicRMS, phase, 0.5, 1 - phaseResult.Reduction);
							phaseResult.OddHarminics.Harmonic47 = GetHarmonicData(_context, 47, QuantityCharacteristic.InterharmonicRMS, phase, 1.5, 1 - phaseResult.Reduction);
							phaseResult.OddHarminics.Harmonic49 = GetHarmonicData(_context, 49, QuantityCharacteristic.InterharmonicRMS, phase, 1.5, 1 - phaseResult.Reduction);
						}

						phaseResult.EvenHarmonics.Harmonic2 = GetHarmonicData(_context, 2, QuantityCharacteristic.InterharmonicRMS, phase, 2, 1 - phaseResult.Reduction);
						phaseResult.EvenHarmonics.Harmonic4 = GetHarmonicData(_context, 4, QuantityCharacteristic.InterharmonicRMS, phase, 1, 1 - phaseResult.Reduction);
						phaseResult.EvenHarmonics.Harmonic6 = GetHarmonicData(_context, 6, QuantityCharacteristic.InterharmonicRMS, phase, 0.5, 1 - phaseResult.Reduction);
						phaseResult.EvenHarmonics.Harmonic8 = GetHarmonicData(_context, 8, QuantityCharacteristic.InterharmonicRMS, phase, 0.5, 1 - phaseResult.Reduction);
						phaseResult.EvenHarmonics.Harmonic10 = GetHarmonicData(_context, 10, QuantityCharacteristic.InterharmonicRMS, phase, 0.5, 1 - phaseResult.Reduction);
						phaseResult.EvenHarmonics.Harmonic12 = GetHarmonicData(_context, 12, QuantityCharacteristic.InterharmonicRMS, phase, 0.5, 1 - phaseResult.Reduction);
						phaseResult.EvenHarmonics.Harmonic14 = GetHarmonicData(_context, 14, QuantityCharacteristic.InterharmonicRMS, phase, 0.5, 1 - phaseResult.Reduction);
						phaseResult.EvenHarmonics.Harmonic16 = GetHarmonicData(_context, 16, QuantityCharacteristic.InterharmonicRMS, phase, 0.5, 1 - phaseResult.Reduction);
						phaseResult.EvenHarmonics.Harmonic18 = GetHarmonicData(_context, 18, QuantityCharacteristic.InterharmonicRMS, phase, 0.5, 1 - phaseResult.Reduction);
						phaseResult.EvenHarmonics.Harmonic20 = GetHarmonicData(_context, 20, QuantityCharacteristic.InterharmonicRMS, phase, 0.5, 1 - phaseResult.Reduction);
						phaseResult.EvenHarmonics.Harmonic22 = GetHarmonicData(_context, 22, QuantityCharacteristic.InterharmonicRMS, phase, 0.5, 1 - phaseResult.Reduction);
						phaseResult.EvenHarmonics.Harmonic24 = GetHarmonicData(_context, 24, QuantityCharacteristic.InterharmonicRMS, phase, 0.5, 1 - phaseResult.Reduction);

						if (Model.DeviceInformation.IsExtended) {
							phaseResult.EvenHarmonics.Harmonic26 = GetHarmonicData(_context, 26, QuantityCharacteristic.InterharmonicRMS, phase, 2, 1 - phaseResult.Reduction);
							phaseResult.EvenHarmonics.Harmonic28 = GetHarmonicData(_context, 28, QuantityCharacteristic.InterharmonicRMS, phase, 1, 1 - phaseResult.Reduction);
							phaseResult.EvenHarmonics.Harmonic30 = GetHarmonicData(_context, 30, QuantityCharacteristic.InterharmonicRMS, phase, 0.5, 1 - phaseResult.Reduction);
							phaseResult.EvenHarmonics.Harmonic32 = GetHarmonicData(_context, 32, QuantityCharacteristic.InterharmonicRMS, phase, 0.5, 1 - phaseResult.Reduction);
							phaseResult.EvenHarmonics.Harmonic34 = GetHarmonicData(_context, 34, QuantityCharacteristic.InterharmonicRMS, phase, 0.5, 1 - phaseResult.Reduction);
							phaseResult.EvenHarmonics.Harmonic36 = GetHarmonicData(_context, 36, QuantityCharacteristic.InterharmonicRMS, phase, 0.5, 1 - phaseResult.Reduction);
							phaseResult.EvenHarmonics.Harmonic38 = GetHarmonicData(_context, 38, QuantityCharacteristic.InterharmonicRMS, phase, 0.5, 1 - phaseResult.Reduction);
							phaseResult.EvenHarmonics.Harmonic40 = GetHarmonicData(_context, 40, QuantityCharacteristic.InterharmonicRMS, phase, 0.5, 1 - phaseResult.Reduction);
							phaseResult.EvenHarmonics.Harmonic42 = GetHarmonicData(_context, 42, QuantityCharacteristic.InterharmonicRMS, phase, 0.5, 1 - phaseResult.Reduction);
							phaseResult.EvenHarmonics.Harmonic44 = GetHarmonicData(_context, 44, QuantityCharacteristic.InterharmonicRMS, phase, 0.5, 1 - phaseResult.Reduction);
							phaseResult.EvenHarmonics.Harmonic46 = GetHarmonicData(_context, 46, QuantityCharacteristic.InterharmonicRMS, phase, 0.5, 1 - phaseResult.Reduction);
							phaseResult.EvenHarmonics.Harmonic48 = GetHarmonicData(_context, 48, QuantityCharacteristic.InterharmonicRMS, phase, 0.5, 1 - phaseResult.Reduction);
							phaseResult.EvenHarmonics.Harmonic50 = GetHarmonicData(_context, 50, QuantityCharacteristic.InterharmonicRMS, phase, 0.5, 1 - phaseResult.Reduction);
						}

						// The same meanEmptyList built for channel 1 is reused here, which is
						// valid because its length depends only on IsExtended and that flag does
						// not change between channels.
						moveUp = MoveListIfNull( _interharmonicsMeanList, _interharmonicsMaxList, meanEmptyList);

						// Channel 2's table is added second, under its own catalog title.
						DataTables.Tables.Add(CreateDataTableDistribution(MessageCatalog.GetMessage(1839), moveUp, 0, 0, 0, 0));

						// Clearing the fields again keeps channel 2's entries out of channel 3's
						// table.
						_interharmonicsMeanList = new List<KeyValuePair<double, double>>();
						_interharmonicsMaxList = new List<KeyValuePair<double, double>>();

						// Progress reaches 66 after the second channel. For a split single-phase
						// connection the next report is 100.
						OnTaskProgressChanged(new ProgressChangedEventArgs(66, null));

						// A split single-phase connection stops after two channels, so only the
						// remaining connection types reach channel 3.
						if (_physicalConnection != SettingPhysicalConnection.SplitSinglePhase) {
							// Channel 3 follows the same steps as the first two, this time writing
							// into Channel3Data.
							phaseResult = Model.Interharmonics.Channel3Data;
							// A missing, empty or NaN L3 scale gives a Reduction of 0, so the
							// factor passed to GetHarmonicData is 1.
							if ((Model != null) && (Model.Settings != null) && (Model.Settings.ScalesL3 != null) && (Model.Settings.ScalesL3.Count > 0) && !float.IsNaN(Model.Settings.ScalesL3[0]))
								phaseResult.Reduction = (100f - Model.Settings.ScalesL3[0]) / 100f;
							else
								phaseResult.Reduction = 0;

							// Uses CN for most connections and CA for delta wiring, completing the
							// phase set started with AN or AB on channel 1.
							phase =
								(_physicalConnection != SettingPhysicalConnection.DeltaThreeVoltagesThreeCurrents) ?
									Phase.CN :
									Phase.CA;

							// These constants are the same as for the other channels, scaled by
							// the L3 factor.
							phaseResult.OddHarminics.Harmonic1 = GetHarmonicData(_context, 1, QuantityCharacteristic.InterharmonicRMS, phase, 1.5, 1 - phaseResult.Reduction);
							phaseResult.OddHarminics.Harmonic3 = GetHarmonicData(_context, 3, QuantityCharacteristic.InterharmonicRMS, phase, 5, 1 - phaseResult.Reduction);
							phaseResult.OddHarminics.Harmonic5 = GetHarmonicData(_context, 5, QuantityCharacteristic.InterharmonicRMS, phase, 6, 1 - phaseResult.Reduction);
							phaseResult.OddHarminics.Harmonic7 = GetHarmonicData(_context, 7, QuantityCharacteristic.InterharmonicRMS, phase, 5, 1 - phaseResult.Reduction);
							phaseResult.OddHarminics.Harmonic9 = GetHarmonicData(_context, 9, QuantityCharacteristic.InterharmonicRMS, phase, 1.5, 1 - phaseResult.Reduction);
							phaseResult.OddHarminics.Harmonic11 = GetHarmonicData(_context, 11, QuantityCharacteristic.InterharmonicRMS, phase, 3.5, 1 - phaseResult.Reduction);
							phaseResult.OddHarminics.Harmonic13 = GetHarmonicData(_context, 13, QuantityCharacteristic.InterharmonicRMS, phase, 3, 1 - phaseResult.Reduction);
							phaseResult.OddHarminics.Harmonic15 = GetHarmonicData(_context, 15, QuantityCharacteristic.InterharmonicRMS, phase, 0.5, 1 - phaseResult.Reduction);
							phaseResult.OddHarminics.Harmonic17 = GetHarmonicData(_context, 17, QuantityCharacteristic.InterharmonicRMS, phase, 2, 1 - phaseResult.Reduction);
							phaseResult.OddHarminics.Harmonic19 = GetHarmonicData(_context, 19, QuantityCharacteristic.InterharmonicRMS, phase, 0.5, 1 - phaseResult.Reduction);
							phaseResult.OddHarminics.Harmonic21 = GetHarmonicData(_context, 21, QuantityCharacteristic.InterharmonicRMS, phase, 0.5, 1 - phaseResult.Reduction);
							phaseResult.OddHarminics.Harmonic23 = GetHarmonicData(_context, 23, QuantityCharacteristic.InterharmonicRMS, phase, 1.5, 1 - phaseResult.Reduction);
							phaseResult.OddHarminics.Harmonic25 = GetHarmonicData(_context, 25, QuantityCharacteristic.InterharmonicRMS, phase, 1.5, 1 - phaseResult.Reduction);

							if (Model.DeviceInformation.IsExtended) {
								phaseResult.OddHarminics.Harmonic27 = GetHarmonicData(_context, 27, QuantityCharacteristic.InterharmonicRMS, phase, 5, 1 - phaseResult.Reduction);
								phaseResult.OddHarminics.Harmonic29 = GetHarmonicData(_context, 29, QuantityCharacteristic.InterharmonicRMS, phase, 6, 1 - phaseResult.Reduction);
								phaseResult.OddHarminics.Harmonic31 = GetHarmonicData(_context, 31, QuantityCharacteristic.InterharmonicRMS, phase, 5, 1 - phaseResult.Reduction);
								phaseResult.OddHarminics.Harmonic33 = GetHarmonicData(_context, 33, QuantityCharacteristic.InterharmonicRMS, phase, 1.5, 1 - phaseResult.Reduction);
								phaseResult.OddHarminics.Harmonic35 = GetHarmonicData(_context, 35, QuantityCharacteristic.InterharmonicRMS, phase, 3.5, 1 - phaseResult.Reduction);
								phaseResult.OddHarminics.Harmonic37 = GetHarmonicData(_context, 37, QuantityCharacteristic.InterharmonicRMS, phase, 3, 1 - phaseResult.Reduction);
								phaseResult.OddHarminics.Harmonic39 = GetHarmonicData(_context, 39, QuantityCharacteristic.InterharmonicRMS, phase, 0.5, 1 - phaseResult.Reduction);
								phaseResult.OddHarminics.Harmonic41 = GetHarmonicData(_context, 41, QuantityCharacteristic.InterharmonicRMS, phase, 2, 1 - phaseResult.Reduction);
								phaseResult.OddHarminics.Harmonic43 = GetHarmonicData(_context, 43, QuantityCharacteristic.InterharmonicRMS, phase, 0.5, 1 - phaseResult.Reduction);
								phaseResult.OddHarminics.Harmonic45 = GetHarmonicData(_context, 45, QuantityCharacteristic.InterharmonicRMS, phase, 0.5, 1 - phaseResult.Reduction);
								phaseResult.OddHarminics.Harmonic47 = GetHarmonicData(_context, 47, QuantityCharacteristic.InterharmonicRMS, phase, 1.5, 1 - phaseResult.Reduction);
								phaseResult.OddHarminics.Harmonic49 = GetHarmonicData(_context, 49, QuantityCharacteristic.InterharmonicRMS, phase, 1.5, 1 - phaseResult.Reduction);
							}

							phaseResult.EvenHarmonics.Harmonic2 = GetHarmonicData(_context, 2, QuantityCharacteristic.InterharmonicRMS, phase, 2, 1 - phaseResult.Reduction);
							phaseResult.EvenHarmonics.Harmonic4 = GetHarmonicData(_context, 4, QuantityCharacteristic.InterharmonicRMS, phase, 1, 1 - phaseResult.Reduction);
							phaseResult.EvenHarmonics.Harmonic6 = GetHarmonicData(_context, 6, QuantityCharacteristic.InterharmonicRMS, phase, 0.5, 1 - phaseResult.Reduction);
							phaseResult.EvenHarmonics.Harmonic8 = GetHarmonicData(_context, 8, QuantityCharacteristic.InterharmonicRMS, phase, 0.5, 1 - phaseResult.Reduction);
							phaseResult.EvenHarmonics.Harmonic10 = GetHarmonicData(_context, 10, QuantityCharacteristic.InterharmonicRMS, phase, 0.5, 1 - phaseResult.Reduction);
							phaseResult.EvenHarmonics.Harmonic12 = GetHarmonicData(_context, 12, QuantityCharacteristic.InterharmonicRMS, phase, 0.5, 1 - phaseResult.Reduction);
							phaseResult.EvenHarmonics.Harmonic14 = GetHarmonicData(_context, 14, QuantityCharacteristic.InterharmonicRMS, phase, 0.5, 1 - phaseResult.Reduction);
							phaseResult.EvenHarmonics.Harmonic16 = GetHarmonicData(_context, 16, QuantityCharacteristic.InterharmonicRMS, phase, 0.5, 1 - phaseResult.Reduction);
							phaseResult.EvenHarmonics.Harmonic18 = GetHarmonicData(_context, 18, QuantityCharacteristic.InterharmonicRMS, phase, 0.5, 1 - phaseResult.Reduction);
							phaseResult.EvenHarmonics.Harmonic20 = GetHarmonicData(_context, 20, QuantityCharacteristic.InterharmonicRMS, phase, 0.5, 1 - phaseResult.Reduction);
							phaseResult.EvenHarmonics.Harmonic22 = GetHarmonicData(_context, 22, QuantityCharacteristic.InterharmonicRMS, phase, 0.5, 1 - phaseResult.Reduction);
							phaseResult.EvenHarmonics.Harmonic24 = GetHarmonicData(_context, 24, QuantityCharacteristic.InterharmonicRMS, phase, 0.5, 1 - phaseResult.Reduction);

							if (Model.DeviceInformation.IsExtended) {
								phaseResult.EvenHarmonics.Harmonic26 = GetHarmonicData(_context, 26, QuantityCharacteristic.InterharmonicRMS, phase, 2, 1 - phaseResult.Reduction);
								phaseResult.EvenHarmonics.Harmonic28 = GetHarmonicData(_context, 28, QuantityCharacteristic.InterharmonicRMS, phase, 1, 1 - phaseResult.Reduction);
								phaseResult.EvenHarmonics.Harmonic30 = GetHarmonicData(_context, 30, QuantityCharacteristic.InterharmonicRMS, phase, 0.5, 1 - phaseResult.Reduction);
								phaseResult.EvenHarmonics.Harmonic32 = GetHarmonicData(_context, 32, QuantityCharacteristic.InterharmonicRMS, phase, 0.5, 1 - phaseResult.Reduction);
								phaseResult.EvenHarmonics.Harmonic34 = GetHarmonicData(_context, 34, QuantityCharacteristic.InterharmonicRMS, phase, 0.5, 1 - phaseResult.Reduction);
								phaseResult.EvenHarmonics.Harmonic36 = GetHarmonicData(_context, 36, QuantityCharacteristic.InterharmonicRMS, phase, 0.5, 1 - phaseResult.Reduction);
								phaseResult.EvenHarmonics.Harmonic38 = GetHarmonicData(_context, 38, QuantityCharacteristic.InterharmonicRMS, phase, 0.5, 1 - phaseResult.Reduction);
								phaseResult.EvenHarmonics.Harmonic40 = GetHarmonicData(_context, 40, QuantityCharacteristic.InterharmonicRMS, phase, 0.5, 1 - phaseResult.Reduction);
								phaseResult.EvenHarmonics.Harmonic42 = GetHarmonicData(_context, 42, QuantityCharacteristic.InterharmonicRMS, phase, 0.5, 1 - phaseResult.Reduction);
								phaseResult.EvenHarmonics.Harmonic44 = GetHarmonicData(_context, 44, QuantityCharacteristic.InterharmonicRMS, phase, 0.5, 1 - phaseResult.Reduction);
								phaseResult.EvenHarmonics.Harmonic46 = GetHarmonicData(_context, 46, QuantityCharacteristic.InterharmonicRMS, phase, 0.5, 1 - phaseResult.Reduction);
								phaseResult.EvenHarmonics.Harmonic48 = GetHarmonicData(_context, 48, QuantityCharacteristic.InterharmonicRMS, phase, 0.5, 1 - phaseResult.Reduction);
								phaseResult.EvenHarmonics.Harmonic50 = GetHarmonicData(_context, 50, QuantityCharacteristic.InterharmonicRMS, phase, 0.5, 1 - phaseResult.Reduction);
							}

							// The third combination of mean and max lists with meanEmptyList feeds
							// the last table.
							moveUp = MoveListIfNull( _interharmonicsMeanList, _interharmonicsMaxList, meanEmptyList);

							// Channel 3's table is added last, so a full three-channel run leaves
							// three tables in channel order.
							DataTables.Tables.Add(CreateDataTableDistribution(MessageCatalog.GetMessage(1872), moveUp, 0, 0, 0, 0));

							// After the last channel the fields are left as empty lists, so
							// anything reading them afterwards sees no entries from this run.
							_interharmonicsMeanList = new List<KeyValuePair<double, double>>();
							_interharmonicsMaxList = new List<KeyValuePair<double, double>>();
						}
					}
				}

				// Reported only when every applicable channel has finished without an exception. A
				// failure skips this, leaving the last reported value at 0, 33 or 66.
				OnTaskProgressChanged(new ProgressChangedEventArgs(100, null));

				return true;
			}
			catch (Exception ex) {
				// When an event aggregator is present the error is published through it. Otherwise
				// the title, a catalog message and the exception text are appended together as one
				// line to _errorBuilder. In both cases the exception is handled here and not
				// thrown again.
				if (eventAggregator != null)
					eventAggregator.PublicError(Resources.TitleError, ex);
				else
					_errorBuilder.AppendLine(string.Concat(Resources.TitleError, MessageCatalog.GetMessage(2065), ex));
			}

			// Reached only from the catch block. Any tables and channel values written before the
			// failure stay in place.
			return false;
		}
	}
}
