using System;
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
		/// Builds the interharmonics section: one chart per measured phase, with each order from 1
		/// to 25 (or to 50 on extended devices) checked against a fixed limit. Returns true when
		/// every phase finished. Returns false after any exception, which has then been shown in a
		/// dialog or appended to _errorBuilder. Charts already added to the current report section
		/// before the exception stay there, and the remaining phases are skipped.
		/// </summary>
		private bool BuildInterharmonics() {
			try {
				// Progress steps are 0, 33, 66 and 100. On a single-phase connection it jumps from
				// 33 straight to 100, and on a split-phase connection from 66 to 100.
				SendProgress(new ProgressInfo(0, null));
				// One context serves every order of every phase and is disposed only after the
				// last chart is added. Any query made through it must therefore finish inside this
				// block.
				using (DraraLixDbContext _context = new DraraLixDbContext()) {
					var phaseResult = CurrentModel.Result.PhaseL1;
					// Reduction is the share by which the L1 scale setting sits below 100. A scale
					// of 95 gives (100 - 95) / 100 = 0.05, so each order below receives a factor
					// of 1 - 0.05 = 0.95. A missing, empty or NaN scale gives a reduction of 0,
					// which is a factor of 1. A scale above 100 gives a negative reduction and a
					// factor above 1.
					if ((CurrentModel != null) && (CurrentModel.Settings != null) && (CurrentModel.Settings.ScalesL1 != null) && (CurrentModel.Settings.ScalesL1.Count > 0) && !float.IsNaN(CurrentModel.Settings.ScalesL1[0]))
						phaseResult.Reduction = (100f - CurrentModel.Settings.ScalesL1[0]) / 100f;
					else
						phaseResult.Reduction = 0;

					// On a reversed three-phase three-wire connection the phases are reported as
					// line-to-line pairs: L12, L23 and L31. On every other connection they are
					// reported as the single phases L1, L2 and L3.
					Phase phase = Phase.L1;
					if (_physicalConnection == SettingPhysicalConnection.ThreePhaseThreeWireReverse)
						phase = Phase.L12;

					// The fourth argument is the fixed limit for that order. The same limit table
					// is repeated for L2 and L3, so a change here must be made in all three phases
					// to keep their charts comparable. The last argument is the scale factor
					// derived from Reduction above.
					phaseResult.OddOrders.Order1 = SetAndGetInterharmonicsModel(_context, 1, QuantityCharacteristic.Interharmonics, phase, 1.5, 1 - phaseResult.Reduction);
					phaseResult.OddOrders.Order3 = SetAndGetInterharmonicsModel(_context, 3, QuantityCharacteristic.Interharmonics, phase, 5, 1 - phaseResult.Reduction);
					phaseResult.OddOrders.Order5 = SetAndGetInterharmonicsModel(_context, 5, QuantityCharacteristic.Interharmonics, phase, 6, 1 - phaseResult.Reduction);
					phaseResult.OddOrders.Order7 = SetAndGetInterharmonicsModel(_context, 7, QuantityCharacteristic.Interharmonics, phase, 5, 1 - phaseResult.Reduction);
					phaseResult.OddOrders.Order9 = SetAndGetInterharmonicsModel(_context, 9, QuantityCharacteristic.Interharmonics, phase, 1.5, 1 - phaseResult.Reduction);
					phaseResult.OddOrders.Order11 = SetAndGetInterharmonicsModel(_context, 11, QuantityCharacteristic.Interharmonics, phase, 3.5, 1 - phaseResult.Reduction);
					phaseResult.OddOrders.Order13 = SetAndGetInterharmonicsModel(_context, 13, QuantityCharacteristic.Interharmonics, phase, 3, 1 - phaseResult.Reduction);
					phaseResult.OddOrders.Order15 = SetAndGetInterharmonicsModel(_context, 15, QuantityCharacteristic.Interharmonics, phase, 0.5, 1 - phaseResult.Reduction);
					phaseResult.OddOrders.Order17 = SetAndGetInterharmonicsModel(_context, 17, QuantityCharacteristic.Interharmonics, phase, 2, 1 - phaseResult.Reduction);
					phaseResult.OddOrders.Order19 = SetAndGetInterharmonicsModel(_context, 19, QuantityCharacteristic.Interharmonics, phase, 0.5, 1 - phaseResult.Reduction);
					phaseResult.OddOrders.Order21 = SetAndGetInterharmonicsModel(_context, 21, QuantityCharacteristic.Interharmonics, phase, 0.5, 1 - phaseResult.Reduction);
					phaseResult.OddOrders.Order23 = SetAndGetInterharmonicsModel(_context, 23, QuantityCharacteristic.Interharmonics, phase, 1.5, 1 - phaseResult.Reduction);
					phaseResult.OddOrders.Order25 = SetAndGetInterharmonicsModel(_context, 25, QuantityCharacteristic.Interharmonics, phase, 1.5, 1 - phaseResult.Reduction);

					// On extended devices the limits for orders 27 to 49 repeat the pattern of
					// orders 3 to 25, shifted by 24: 27 takes 5 like 3, and 29 takes 6 like 5. On
					// devices that are not extended these order properties are left unassigned.
					if (CurrentModel.Device.IsExtended) {
						phaseResult.OddOrders.Order27 = SetAndGetInterharmonicsModel(_context, 27, QuantityCharacteristic.Interharmonics, phase, 5, 1 - phaseResult.Reduction);
						phaseResult.OddOrders.Order29 = SetAndGetInterharmonicsModel(_context, 29, QuantityCharacteristic.Interharmonics, phase, 6, 1 - phaseResult.Reduction);
						phaseResult.OddOrders.Order31 = SetAndGetInterharmonicsModel(_context, 31, QuantityCharacteristic.Interharmonics, phase, 5, 1 - phaseResult.Reduction);
						phaseResult.OddOrders.Order33 = SetAndGetInterharmonicsModel(_context, 33, QuantityCharacteristic.Interharmonics, phase, 1.5, 1 - phaseResult.Reduction);
						phaseResult.OddOrders.Order35 = SetAndGetInterharmonicsModel(_context, 35, QuantityCharacteristic.Interharmonics, phase, 3.5, 1 - phaseResult.Reduction);
						phaseResult.OddOrders.Order37 = SetAndGetInterharmonicsModel(_context, 37, QuantityCharacteristic.Interharmonics, phase, 3, 1 - phaseResult.Reduction);
						phaseResult.OddOrders.Order39 = SetAndGetInterharmonicsModel(_context, 39, QuantityCharacteristic.Interharmonics, phase, 0.5, 1 - phaseResult.Reduction);
						phaseResult.OddOrders.Order41 = SetAndGetInterharmonicsModel(_context, 41, QuantityCharacteristic.Interharmonics, phase, 2, 1 - phaseResult.Reduction);
						phaseResult.OddOrders.Order43 = SetAndGetInterharmonicsModel(_context, 43, QuantityCharacteristic.Interharmonics, phase, 0.5, 1 - phaseResult.Reduction);
						phaseResult.OddOrders.Order45 = SetAndGetInterharmonicsModel(_context, 45, QuantityCharacteristic.Interharmonics, phase, 0.5, 1 - phaseResult.Reduction);
						phaseResult.OddOrders.Order47 = SetAndGetInterharmonicsModel(_context, 47, QuantityCharacteristic.Interharmonics, phase, 1.5, 1 - phaseResult.Reduction);
						phaseResult.OddOrders.Order49 = SetAndGetInterharmonicsModel(_context, 49, QuantityCharacteristic.Interharmonics, phase, 1.5, 1 - phaseResult.Reduction);
					}

					// Even orders follow the same scheme. Order 2 takes 2, order 4 takes 1, and
					// every higher even order takes 0.5.
					phaseResult.EvenOrders.Order2 = SetAndGetInterharmonicsModel(_context, 2, QuantityCharacteristic.Interharmonics, phase, 2, 1 - phaseResult.Reduction);
					phaseResult.EvenOrders.Order4 = SetAndGetInterharmonicsModel(_context, 4, QuantityCharacteristic.Interharmonics, phase, 1, 1 - phaseResult.Reduction);
					phaseResult.EvenOrders.Order6 = SetAndGetInterharmonicsModel(_context, 6, QuantityCharacteristic.Interharmonics, phase, 0.5, 1 - phaseResult.Reduction);
					phaseResult.EvenOrders.Order8 = SetAndGetInterharmonicsModel(_context, 8, QuantityCharacteristic.Interharmonics, phase, 0.5, 1 - phaseResult.Reduction);
					phaseResult.EvenOrders.Order10 = SetAndGetInterharmonicsModel(_context, 10, QuantityCharacteristic.Interharmonics, phase, 0.5, 1 - phaseResult.Reduction);
					phaseResult.EvenOrders.Order12 = SetAndGetInterharmonicsModel(_context, 12, QuantityCharacteristic.Interharmonics, phase, 0.5, 1 - phaseResult.Reduction);
					phaseResult.EvenOrders.Order14 = SetAndGetInterharmonicsModel(_context, 14, QuantityCharacteristic.Interharmonics, phase, 0.5, 1 - phaseResult.Reduction);
					phaseResult.EvenOrders.Order16 = SetAndGetInterharmonicsModel(_context, 16, QuantityCharacteristic.Interharmonics, phase, 0.5, 1 - phaseResult.Reduction);
					phaseResult.EvenOrders.Order18 = SetAndGetInterharmonicsModel(_context, 18, QuantityCharacteristic.Interharmonics, phase, 0.5, 1 - phaseResult.Reduction);
					phaseResult.EvenOrders.Order20 = SetAndGetInterharmonicsModel(_context, 20, QuantityCharacteristic.Interharmonics, phase, 0.5, 1 - phaseResult.Reduction);
					phaseResult.EvenOrders.Order22 = SetAndGetInterharmonicsModel(_context, 22, QuantityCharacteristic.Interharmonics, phase, 0.5, 1 - phaseResult.Reduction);
					phaseResult.EvenOrders.Order24 = SetAndGetInterharmonicsModel(_context, 24, QuantityCharacteristic.Interharmonics, phase, 0.5, 1 - phaseResult.Reduction);

					// Orders 26 and 28 take the same limits as orders 2 and 4, and orders 30 to 50
					// take 0.5. The loop below adds one placeholder point for each of these extra
					// orders.
					if (CurrentModel.Device.IsExtended) {
						phaseResult.EvenOrders.Order26 = SetAndGetInterharmonicsModel(_context, 26, QuantityCharacteristic.Interharmonics, phase, 2, 1 - phaseResult.Reduction);
						phaseResult.EvenOrders.Order28 = SetAndGetInterharmonicsModel(_context, 28, QuantityCharacteristic.Interharmonics, phase, 1, 1 - phaseResult.Reduction);
						phaseResult.EvenOrders.Order30 = SetAndGetInterharmonicsModel(_context, 30, QuantityCharacteristic.Interharmonics, phase, 0.5, 1 - phaseResult.Reduction);
						phaseResult.EvenOrders.Order32 = SetAndGetInterharmonicsModel(_context, 32, QuantityCharacteristic.Interharmonics, phase, 0.5, 1 - phaseResult.Reduction);
						phaseResult.EvenOrders.Order34 = SetAndGetInterharmonicsModel(_context, 34, QuantityCharacteristic.Interharmonics, phase, 0.5, 1 - phaseResult.Reduction);
						phaseResult.EvenOrders.Order36 = SetAndGetInterharmonicsModel(_context, 36, QuantityCharacteristic.Interharmonics, phase, 0.5, 1 - phaseResult.Reduction);
						phaseResult.EvenOrders.Order38 = SetAndGetInterharmonicsModel(_context, 38, QuantityCharacteristic.Interharmonics, phase, 0.5, 1 - phaseResult.Reduction);
						phaseResult.EvenOrders.Order40 = SetAndGetInterharmonicsModel(_context, 40, QuantityCharacteristic.Interharmonics, phase, 0.5, 1 - phaseResult.Reduction);
						phaseResult.EvenOrders.Order42 = SetAndGetInterharmonicsModel(_context, 42, QuantityCharacteristic.Interharmonics, phase, 0.5, 1 - phaseResult.Reduction);
						phaseResult.EvenOrders.Order44 = SetAndGetInterharmonicsModel(_context, 44, QuantityCharacteristic.Interharmonics, phase, 0.5, 1 - phaseResult.Reduction);
						phaseResult.EvenOrders.Order46 = SetAndGetInterharmonicsModel(_context, 46, QuantityCharacteristic.Interharmonics, phase, 0.5, 1 - phaseResult.Reduction);
						phaseResult.EvenOrders.Order48 = SetAndGetInterharmonicsModel(_context, 48, QuantityCharacteristic.Interharmonics, phase, 0.5, 1 - phaseResult.Reduction);
						phaseResult.EvenOrders.Order50 = SetAndGetInterharmonicsModel(_context, 50, QuantityCharacteristic.Interharmonics, phase, 0.5, 1 - phaseResult.Reduction);
					}

					// This fallback list is built once and reused for all three phase charts, so
					// it must not be changed after this point. It holds keys 0 to 25, or 0 to 50
					// on extended devices, each with the value 100. For example, a device that is
					// not extended gets 26 points.
					var meanEmptyList = MiscHelper.GetEmptyKeyChartPointList();

					int iterationCount = (CurrentModel.Device.IsExtended) ? 51 : 26;

					for (var j = 0; j < iterationCount; j++)
						meanEmptyList.Add(new KeyValuePair<double, double>(j, 100));

					// The collected mean and max lists are passed to MoveListIfNull together with
					// the fallback list. Its result is the data for the chart of this phase.
					List<KeyWithThreeValues> moveUp = MiscHelper.MoveListIfNull(this, _interharmonicsMeanList, _interharmonicsMaxList, meanEmptyList);

					_report.GetCurrSection().AddChild(CreateChartTable(MessageCatalog.GetMessage(1806), moveUp, 0, 0, 0, 0));

					// New lists are created so that the next phase's chart is built from fresh
					// lists and not from the L1 values.
					_interharmonicsMeanList = MiscHelper.GetEmptyKeyChartPointList();
					_interharmonicsMaxList = MiscHelper.GetEmptyKeyChartPointList();

					SendProgress(new ProgressInfo(33, null));

					// A single-phase connection stops after L1. Every other connection goes on to
					// L2.
					if (_physicalConnection != SettingPhysicalConnection.SinglePhase) {
						phaseResult = CurrentModel.Result.PhaseL2;
						// Same reduction rule as for L1, but read from the L2 scale list.
						if ((CurrentModel != null) && (CurrentModel.Settings != null) && (CurrentModel.Settings.ScalesL2 != null) && (CurrentModel.Settings.ScalesL2.Count > 0) && !float.IsNaN(CurrentModel.Settings.ScalesL2[0]))
							phaseResult.Reduction = (100f - CurrentModel.Settings.ScalesL2[0]) / 100f;
						else
							phaseResult.Reduction = 0;

						phase =
							(_physicalConnection != SettingPhysicalConnection.ThreePhaseThreeWireReverse) ?
								Phase.L2 :
								Phase.L23;

						phaseResult.OddOrders.Order1 = SetAndGetInterharmonicsModel(_context, 1, QuantityCharacteristic.Interharmonics, phase, 1.5, 1 - phaseResult.Reduction);
						phaseResult.OddOrders.Order3 = SetAndGetInterharmonicsModel(_context, 3, QuantityCharacteristic.Interharmonics, phase, 5, 1 - phaseResult.Reduction);
						phaseResult.OddOrders.Order5 = SetAndGetInterharmonicsModel(_context, 5, QuantityCharacteristic.Interharmonics, phase, 6, 1 - phaseResult.Reduction);
						phaseResult.OddOrders.Order7 = SetAndGetInterharmonicsModel(_context, 7, QuantityCharacteristic.Interharmonics, phase, 5, 1 - phaseResult.Reduction);
						phaseResult.OddOrders.Order9 = SetAndGetInterharmonicsModel(_context, 9, QuantityCharacteristic.Interharmonics, phase, 1.5, 1 - phaseResult.Reduction);
						phaseResult.OddOrders.Order11 = SetAndGetInterharmonicsModel(_context, 11, QuantityCharacteristic.Interharmonics, phase, 3.5, 1 - phaseResult.Reduction);
						phaseResult.OddOrders.Order13 = SetAndGetInterharmonicsModel(_context, 13, QuantityCharacteristic.Interharmonics, phase, 3, 1 - phaseResult.Reduction);
						phaseResult.OddOrders.Order15 = SetAndGetInterharmonicsModel(_context, 15, QuantityCharacteristic.Interharmonics, phase, 0.5, 1 - phaseResult.Reduction);
						phaseResult.OddOrders.Order17 = SetAndGetInterharmonicsModel(_context, 17, QuantityCharacteristic.Interharmonics, phase, 2, 1 - phaseResult.Reduction);
						phaseResult.OddOrders.Order19 = SetAndGetInterharmonicsModel(_context, 19, QuantityCharacteristic.Interharmonics, phase, 0.5, 1 - phaseResult.Reduction);
						phaseResult.OddOrders.Order21 = SetAndGetInterharmonicsModel(_context, 21, QuantityCharacteristic.Interharmonics, phase, 0.5, 1 - phaseResult.Reduction);
						phaseResult.OddOrders.Order23 = SetAndGetInterharmonicsModel(_context, 23, QuantityCharacteristic.Interharmonics, phase, 1.5, 1 - phaseResult.Reduction);
						phaseResult.OddOrders.Order25 = SetAndGetInterharmonicsModel(_context, 25, QuantityCharacteristic.Interharmonics, phase, 1.5, 1 - phaseResult.Reduction);

						if (CurrentModel.Device.IsExtended) {
							phaseResult.OddOrders.Order27 = SetAndGetInterharmonicsModel(_context, 27, QuantityCharacteristic.Interharmonics, phase, 5, 1 - phaseResult.Reduction);
							phaseResult.OddOrders.Order29 = SetAndGetInterharmonicsModel(_context, 29, QuantityCharacteristic.Interharmonics, phase, 6, 1 - phaseResult.Reduction);
							phaseResult.OddOrders.Order31 = SetAndGetInterharmonicsModel(_context, 31, QuantityCharacteristic.Interharmonics, phase, 5, 1 - phaseResult.Reduction);
							phaseResult.OddOrders.Order33 = SetAndGetInterharmonicsModel(_context, 33, QuantityCharacteristic.Interharmonics, phase, 1.5, 1 - phaseResult.Reduction);
							phaseResult.OddOrders.Order35 = SetAndGetInterharmonicsModel(_context, 35, QuantityCharacteristic.Interharmonics, phase, 3.5, 1 - phaseResult.Reduction);
							phaseResult.OddOrders.Order37 = SetAndGetInterharmonicsModel(_context, 37, QuantityCharacteristic.Interharmonics, phase, 3, 1 - phaseResult.Reduction);
							phaseResult.OddOrders.Order39 = SetAndGetInterharmonicsModel(_context, 39, QuantityCharacteristic.Interharmonics, phase, 0.5, 1 - phaseResult.Reduction);
							phaseResult.OddOrders.Order41 = SetAndGetInterharmonicsModel(_context, 41, QuantityCharacteristic.Interharmonics, phase, 2, 1 - phaseResult.Reduction);
							phaseResult.OddOrders.Order43 = SetAndGetInterharmonicsModel(_context, 43, QuantityCharacteristic.Interharmonics, phase, 0.5, 1 - phaseResult.Reduction);
							phaseResult.OddOrders.Order45 = SetAndGetInterharmonicsModel(_context, 45, QuantityCharacteristic.Interharmonics, phase, 0.5, 1 - phaseResult.Reduction);
							phaseResult.OddOrders.Order47 = SetAndGetInterharmonicsModel(_context, 47, QuantityCharacteristic.Interharmonics, phase, 1.5, 1 - phaseResult.Reduction);
							phaseResult.OddOrders.Order49 = SetAndGetInterharmonicsModel(_context, 49, QuantityCharacteristic.Interharmonics, phase, 1.5, 1 - phaseResult.Reduction);
						}

						phaseResult.EvenOrders.Order2 = SetAndGetInterharmonicsModel(_context, 2, QuantityCharacteristic.Interharmonics, phase, 2, 1 - phaseResult.Reduction);
						phaseResult.EvenOrders.Order4 = SetAndGetInterharmonicsModel(_context, 4, QuantityCharacteristic.Interharmonics, phase, 1, 1 - phaseResult.Reduction);
						phaseResult.EvenOrders.Order6 = SetAndGetInterharmonicsModel(_context, 6, QuantityCharacteristic.Interharmonics, phase, 0.5, 1 - phaseResult.Reduction);
						phaseResult.EvenOrders.Order8 = SetAndGetInterharmonicsModel(_context, 8, QuantityCharacteristic.Interharmonics, phase, 0.5, 1 - phaseResult.Reduction);
						phaseResult.EvenOrders.Order10 = SetAndGetInterharmonicsModel(_context, 10, QuantityCharacteristic.Interharmonics, phase, 0.5, 1 - phaseResult.Reduction);
						phaseResult.EvenOrders.Order12 = SetAndGetInterharmonicsModel(_context, 12, QuantityCharacteristic.Interharmonics, phase, 0.5, 1 - phaseResult.Reduction);
						phaseResult.EvenOrders.Order14 = SetAndGetInterharmonicsModel(_context, 14, QuantityCharacteristic.Interharmonics, phase, 0.5, 1 - phaseResult.Reduction);
						phaseResult.EvenOrders.Order16 = SetAndGetInterharmonicsModel(_context, 16, QuantityCharacteristic.Interharmonics, phase, 0.5, 1 - phaseResult.Reduction);
						phaseResult.EvenOrders.Order18 = SetAndGetInterharmonicsModel(_context, 18, QuantityCharacteristic.Interharmonics, phase, 0.5, 1 - phaseResult.Reduction);
						phaseResult.EvenOrders.Order20 = SetAndGetInterharmonicsModel(_context, 20, QuantityCharacteristic.Interharmonics, phase, 0.5, 1 - phaseResult.Reduction);
						phaseResult.EvenOrders.Order22 = SetAndGetInterharmonicsModel(_context, 22, QuantityCharacteristic.Interharmonics, phase, 0.5, 1 - phaseResult.Reduction);
						phaseResult.EvenOrders.Order24 = SetAndGetInterharmonicsModel(_context, 24, QuantityCharacteristic.Interharmonics, phase, 0.5, 1 - phaseResult.Reduction);

						if (CurrentModel.Device.IsExtended) {
							phaseResult.EvenOrders.Order26 = SetAndGetInterharmonicsModel(_context, 26, QuantityCharacteristic.Interharmonics, phase, 2, 1 - phaseResult.Reduction);
							phaseResult.EvenOrders.Order28 = SetAndGetInterharmonicsModel(_context, 28, QuantityCharacteristic.Interharmonics, phase, 1, 1 - phaseResult.Reduction);
							phaseResult.EvenOrders.Order30 = SetAndGetInterharmonicsModel(_context, 30, QuantityCharacteristic.Interharmonics, phase, 0.5, 1 - phaseResult.Reduction);
							phaseResult.EvenOrders.Order32 = SetAndGetInterharmonicsModel(_context, 32, QuantityCharacteristic.Interharmonics, phase, 0.5, 1 - phaseResult.Reduction);
							phaseResult.EvenOrders.Order34 = SetAndGetInterharmonicsModel(_context, 34, QuantityCharacteristic.Interharmonics, phase, 0.5, 1 - phaseResult.Reduction);
							phaseResult.EvenOrders.Order36 = SetAndGetInterharmonicsModel(_context, 36, QuantityCharacteristic.Interharmonics, phase, 0.5, 1 - phaseResult.Reduction);
							phaseResult.EvenOrders.Order38 = SetAndGetInterharmonicsModel(_context, 38, QuantityCharacteristic.Interharmonics, phase, 0.5, 1 - phaseResult.Reduction);
							phaseResult.EvenOrders.Order40 = SetAndGetInterharmonicsModel(_context, 40, QuantityCharacteristic.Interharmonics, phase, 0.5, 1 - phaseResult.Reduction);
							phaseResult.EvenOrders.Order42 = SetAndGetInterharmonicsModel(_context, 42, QuantityCharacteristic.Interharmonics, phase, 0.5, 1 - phaseResult.Reduction);
							phaseResult.EvenOrders.Order44 = SetAndGetInterharmonicsModel(_context, 44, QuantityCharacteristic.Interharmonics, phase, 0.5, 1 - phaseResult.Reduction);
							phaseResult.EvenOrders.Order46 = SetAndGetInterharmonicsModel(_context, 46, QuantityCharacteristic.Interharmonics, phase, 0.5, 1 - phaseResult.Reduction);
							phaseResult.EvenOrders.Order48 = SetAndGetInterharmonicsModel(_context, 48, QuantityCharacteristic.Interharmonics, phase, 0.5, 1 - phaseResult.Reduction);
							phaseResult.EvenOrders.Order50 = SetAndGetInterharmonicsModel(_context, 50, QuantityCharacteristic.Interharmonics, phase, 0.5, 1 - phaseResult.Reduction);
						}

						// Reuses the same fallback list that was built for L1.
						moveUp = MiscHelper.MoveListIfNull(this, _interharmonicsMeanList, _interharmonicsMaxList, meanEmptyList);

						_report.GetCurrSection().AddChild(CreateChartTable(MessageCatalog.GetMessage(1839), moveUp, 0, 0, 0, 0));

						// Lists are reset again so that L3 starts from fresh lists.
						_interharmonicsMeanList = MiscHelper.GetEmptyKeyChartPointList();
						_interharmonicsMaxList = MiscHelper.GetEmptyKeyChartPointList();

						SendProgress(new ProgressInfo(66, null));

						// A split-phase connection stops after L2. Only the remaining connections
						// report L3.
						if (_physicalConnection != SettingPhysicalConnection.SplitPhase) {
							phaseResult = CurrentModel.Result.PhaseL3;
							// Same reduction rule, read from the L3 scale list.
							if ((CurrentModel != null) && (CurrentModel.Settings != null) && (CurrentModel.Settings.ScalesL3 != null) && (CurrentModel.Settings.ScalesL3.Count > 0) && !float.IsNaN(CurrentModel.Settings.ScalesL3[0]))
								phaseResult.Reduction = (100f - CurrentModel.Settings.ScalesL3[0]) / 100f;
							else
								phaseResult.Reduction = 0;

							phase =
								(_physicalConnection != SettingPhysicalConnection.ThreePhaseThreeWireReverse) ?
									Phase.L3 :
									Phase.L31;

							phaseResult.OddOrders.Order1 = SetAndGetInterharmonicsModel(_context, 1, QuantityCharacteristic.Interharmonics, phase, 1.5, 1 - phaseResult.Reduction);
							phaseResult.OddOrders.Order3 = SetAndGetInterharmonicsModel(_context, 3, QuantityCharacteristic.Interharmonics, phase, 5, 1 - phaseResult.Reduction);
							phaseResult.OddOrders.Order5 = SetAndGetInterharmonicsModel(_context, 5, QuantityCharacteristic.Interharmonics, phase, 6, 1 - phaseResult.Reduction);
							phaseResult.OddOrders.Order7 = SetAndGetInterharmonicsModel(_context, 7, QuantityCharacteristic.Interharmonics, phase, 5, 1 - phaseResult.Reduction);
							phaseResult.OddOrders.Order9 = SetAndGetInterharmonicsModel(_context, 9, QuantityCharacteristic.Interharmonics, phase, 1.5, 1 - phaseResult.Reduction);
							phaseResult.OddOrders.Order11 = SetAndGetInterharmonicsModel(_context, 11, QuantityCharacteristic.Interharmonics, phase, 3.5, 1 - phaseResult.Reduction);
							phaseResult.OddOrders.Order13 = SetAndGetInterharmonicsModel(_context, 13, QuantityCharacteristic.Interharmonics, phase, 3, 1 - phaseResult.Reduction);
							phaseResult.OddOrders.Order15 = SetAndGetInterharmonicsModel(_context, 15, QuantityCharacteristic.Interharmonics, phase, 0.5, 1 - phaseResult.Reduction);
							phaseResult.OddOrders.Order17 = SetAndGetInterharmonicsModel(_context, 17, QuantityCharacteristic.Interharmonics, phase, 2, 1 - phaseResult.Reduction);
							phaseResult.OddOrders.Order19 = SetAndGetInterharmonicsModel(_context, 19, QuantityCharacteristic.Interharmonics, phase, 0.5, 1 - phaseResult.Reduction);
							phaseResult.OddOrders.Order21 = SetAndGetInterharmonicsModel(_context, 21, QuantityCharacteristic.Interharmonics, phase, 0.5, 1 - phaseResult.Reduction);
							phaseResult.OddOrders.Order23 = SetAndGetInterharmonicsModel(_context, 23, QuantityCharacteristic.Interharmonics, phase, 1.5, 1 - phaseResult.Reduction);
							phaseResult.OddOrders.Order25 = SetAndGetInterharmonicsModel(_context, 25, QuantityCharacteristic.Interharmonics, phase, 1.5, 1 - phaseResult.Reduction);

							if (CurrentModel.Device.IsExtended) {
								phaseResult.OddOrders.Order27 = SetAndGetInterharmonicsModel(_context, 27, QuantityCharacteristic.Interharmonics, phase, 5, 1 - phaseResult.Reduction);
								phaseResult.OddOrders.Order29 = SetAndGetInterharmonicsModel(_context, 29, QuantityCharacteristic.Interharmonics, phase, 6, 1 - phaseResult.Reduction);
								phaseResult.OddOrders.Order31 = SetAndGetInterharmonicsModel(_context, 31, QuantityCharacteristic.Interharmonics, phase, 5, 1 - phaseResult.Reduction);
								phaseResult.OddOrders.Order33 = SetAndGetInterharmonicsModel(_context, 33, QuantityCharacteristic.Interharmonics, phase, 1.5, 1 - phaseResult.Reduction);
								phaseResult.OddOrders.Order35 = SetAndGetInterharmonicsModel(_context, 35, QuantityCharacteristic.Interharmonics, phase, 3.5, 1 - phaseResult.Reduction);
								phaseResult.OddOrders.Order37 = SetAndGetInterharmonicsModel(_context, 37, QuantityCharacteristic.Interharmonics, phase, 3, 1 - phaseResult.Reduction);
								phaseResult.OddOrders.Order39 = SetAndGetInterharmonicsModel(_context, 39, QuantityCharacteristic.Interharmonics, phase, 0.5, 1 - phaseResult.Reduction);
								phaseResult.OddOrders.Order41 = SetAndGetInterharmonicsModel(_context, 41, QuantityCharacteristic.Interharmonics, phase, 2, 1 - phaseResult.Reduction);
								phaseResult.OddOrders.Order43 = SetAndGetInterharmonicsModel(_context, 43, QuantityCharacteristic.Interharmonics, phase, 0.5, 1 - phaseResult.Reduction);
								phaseResult.OddOrders.Order45 = SetAndGetInterharmonicsModel(_context, 45, QuantityCharacteristic.Interharmonics, phase, 0.5, 1 - phaseResult.Reduction);
								phaseResult.OddOrders.Order47 = SetAndGetInterharmonicsModel(_context, 47, QuantityCharacteristic.Interharmonics, phase, 1.5, 1 - phaseResult.Reduction);
								phaseResult.OddOrders.Order49 = SetAndGetInterharmonicsModel(_context, 49, QuantityCharacteristic.Interharmonics, phase, 1.5, 1 - phaseResult.Reduction);
							}

							phaseResult.EvenOrders.Order2 = SetAndGetInterharmonicsModel(_context, 2, QuantityCharacteristic.Interharmonics, phase, 2, 1 - phaseResult.Reduction);
							phaseResult.EvenOrders.Order4 = SetAndGetInterharmonicsModel(_context, 4, QuantityCharacteristic.Interharmonics, phase, 1, 1 - phaseResult.Reduction);
							phaseResult.EvenOrders.Order6 = SetAndGetInterharmonicsModel(_context, 6, QuantityCharacteristic.Interharmonics, phase, 0.5, 1 - phaseResult.Reduction);
							phaseResult.EvenOrders.Order8 = SetAndGetInterharmonicsModel(_context, 8, QuantityCharacteristic.Interharmonics, phase, 0.5, 1 - phaseResult.Reduction);
							phaseResult.EvenOrders.Order10 = SetAndGetInterharmonicsModel(_context, 10, QuantityCharacteristic.Interharmonics, phase, 0.5, 1 - phaseResult.Reduction);
							phaseResult.EvenOrders.Order12 = SetAndGetInterharmonicsModel(_context, 12, QuantityCharacteristic.Interharmonics, phase, 0.5, 1 - phaseResult.Reduction);
							phaseResult.EvenOrders.Order14 = SetAndGetInterharmonicsModel(_context, 14, QuantityCharacteristic.Interharmonics, phase, 0.5, 1 - phaseResult.Reduction);
							phaseResult.EvenOrders.Order16 = SetAndGetInterharmonicsModel(_context, 16, QuantityCharacteristic.Interharmonics, phase, 0.5, 1 - phaseResult.Reduction);
							phaseResult.EvenOrders.Order18 = SetAndGetInterharmonicsModel(_context, 18, QuantityCharacteristic.Interharmonics, phase, 0.5, 1 - phaseResult.Reduction);
							phaseResult.EvenOrders.Order20 = SetAndGetInterharmonicsModel(_context, 20, QuantityCharacteristic.Interharmonics, phase, 0.5, 1 - phaseResult.Reduction);
							phaseResult.EvenOrders.Order22 = SetAndGetInterharmonicsModel(_context, 22, QuantityCharacteristic.Interharmonics, phase, 0.5, 1 - phaseResult.Reduction);
							phaseResult.EvenOrders.Order24 = SetAndGetInterharmonicsModel(_context, 24, QuantityCharacteristic.Interharmonics, phase, 0.5, 1 - phaseResult.Reduction);

							if (CurrentModel.Device.IsExtended) {
								phaseResult.EvenOrders.Order26 = SetAndGetInterharmonicsModel(_context, 26, QuantityCharacteristic.Interharmonics, phase, 2, 1 - phaseResult.Reduction);
								phaseResult.EvenOrders.Order28 = SetAndGetInterharmonicsModel(_context, 28, QuantityCharacteristic.Interharmonics, phase, 1, 1 - phaseResult.Reduction);
								phaseResult.EvenOrders.Order30 = SetAndGetInterharmonicsModel(_context, 30, QuantityCharacteristic.Interharmonics, phase, 0.5, 1 - phaseResult.Reduction);
								phaseResult.EvenOrders.Order32 = SetAndGetInterharmonicsModel(_context, 32, QuantityCharacteristic.Interharmonics, phase, 0.5, 1 - phaseResult.Reduction);
								phaseResult.EvenOrders.Order34 = SetAndGetInterharmonicsModel(_context, 34, QuantityCharacteristic.Interharmonics, phase, 0.5, 1 - phaseResult.Reduction);
								phaseResult.EvenOrders.Order36 = SetAndGetInterharmonicsModel(_context, 36, QuantityCharacteristic.Interharmonics, phase, 0.5, 1 - phaseResult.Reduction);
								phaseResult.EvenOrders.Order38 = SetAndGetInterharmonicsModel(_context, 38, QuantityCharacteristic.Interharmonics, phase, 0.5, 1 - phaseResult.Reduction);
								phaseResult.EvenOrders.Order40 = SetAndGetInterharmonicsModel(_context, 40, QuantityCharacteristic.Interharmonics, phase, 0.5, 1 - phaseResult.Reduction);
								phaseResult.EvenOrders.Order42 = SetAndGetInterharmonicsModel(_context, 42, QuantityCharacteristic.Interharmonics, phase, 0.5, 1 - phaseResult.Reduction);
								phaseResult.EvenOrders.Order44 = SetAndGetInterharmonicsModel(_context, 44, QuantityCharacteristic.Interharmonics, phase, 0.5, 1 - phaseResult.Reduction);
								phaseResult.EvenOrders.Order46 = SetAndGetInterharmonicsModel(_context, 46, QuantityCharacteristic.Interharmonics, phase, 0.5, 1 - phaseResult.Reduction);
								phaseResult.EvenOrders.Order48 = SetAndGetInterharmonicsModel(_context, 48, QuantityCharacteristic.Interharmonics, phase, 0.5, 1 - phaseResult.Reduction);
								phaseResult.EvenOrders.Order50 = SetAndGetInterharmonicsModel(_context, 50, QuantityCharacteristic.Interharmonics, phase, 0.5, 1 - phaseResult.Reduction);
							}

							// Reuses the same fallback list for the L3 chart.
							moveUp = MiscHelper.MoveListIfNull(this, _interharmonicsMeanList, _interharmonicsMaxList, meanEmptyList);

							_report.GetCurrSection().AddChild(CreateChartTable(MessageCatalog.GetMessage(1872), moveUp, 0, 0, 0, 0));

							_interharmonicsMeanList = MiscHelper.GetEmptyKeyChartPointList();
							_interharmonicsMaxList = MiscHelper.GetEmptyKeyChartPointList();
						}
					}
				}

				// Reached for every connection type once its last phase chart has been added.
				SendProgress(new ProgressInfo(100, null));

				return true;
			}
			catch (Exception ex) {
				// When no event aggregator is available, the error goes into _errorBuilder instead
				// of a dialog, so the caller must read that builder to see why false was returned.
				if (eventAggregator != null)
					eventAggregator.ShowErrorDialog(Localizer.TitleError, ex);
				else
					_errorBuilder.AppendLine(string.Concat(Localizer.TitleError, MessageCatalog.GetMessage(2065), ex.FlattenException()));
			}

			return false;
		}
	}
}
