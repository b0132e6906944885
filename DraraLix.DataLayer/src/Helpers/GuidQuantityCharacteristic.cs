/*
 * Builds the fixed lookup table that pairs Guid keys with QuantityCharacteristic values for the
 * GuidQuantityCharacteristic wrapper, whose three constructors hand a Guid, a value or nothing on
 * to AbstractGuidEnum. FillTypeList only adds entries to a dictionary that it is given; when it
 * runs and how the table is used afterwards are left to the base class. Each key is parsed from a
 * braced string literal at the moment it is added. Any failure while filling is passed to
 * ExceptionLogger.Error together with the instance and the partly filled dictionary, and is then
 * rethrown to the caller.
 */
using System;
using System.Collections.Generic;
using System.Xml.XPath;
using Support;

namespace DraraLix.DataLayer.Helpers
{
    /// <summary>
    /// The generic argument ties this subclass to QuantityCharacteristic, so the dictionary that
    /// FillTypeList receives maps Guid keys to QuantityCharacteristic values. The class adds no
    /// fields or members of its own beyond the constructors and that override.
    /// </summary>
    public class GuidQuantityCharacteristic : AbstractGuidEnum<QuantityCharacteristic>
    {
        /// <summary>
        /// Runs only the base parameterless constructor, implicitly; this class sets nothing
        /// itself.
        /// </summary>
        public GuidQuantityCharacteristic() { }
        /// <summary>
        /// Passes the Guid on unchanged. Any check of it against the table filled below happens in
        /// the base class, not here, so a Guid with no entry, such as one ending in 01C, reaches
        /// the base as given.
        /// </summary>
        public GuidQuantityCharacteristic(Guid guid) : base(guid) { }
        /// <summary>
        /// Passes the enum value on unchanged, with no check here. None appears under two keys
        /// below, so a value of None alone does not single out one Guid from this table.
        /// </summary>
        public GuidQuantityCharacteristic(QuantityCharacteristic type) : base(type) { }

        /// <summary>
        /// Fills the caller's dictionary in place: it does not create, clear or return it. It uses
        /// Add rather than the indexer, so a key that is already present throws ArgumentException
        /// instead of being overwritten. That covers a dictionary filled twice or a literal
        /// repeated below. A null dictionary fails at the first Add, and both cases reach the catch
        /// block.
        /// </summary>
        protected override void FillTypeList(Dictionary<Guid, QuantityCharacteristic> typeList)
        {
            // The whole table sits in one try, so whichever Add fails, the exception is handled
            // once with the dictionary as it stood at that point. Entries added before the failure
            // stay in the dictionary, because nothing removes them.
            try
            {
                // Two keys map to None, this one and the next. A lookup by either one gives None,
                // which makes the mapping many-to-one, so going from None back to a Guid has no
                // single answer in this table.
                typeList.Add(Guid.Empty, QuantityCharacteristic.None);
                // The Guid string constructor parses each braced literal on every call, and a
                // malformed literal would throw FormatException here and go to the catch. The keys
                // from here on share their first four groups and differ only in the last, which is
                // read as hex.
                typeList.Add(new Guid("{00000000-0000-0000-F0AB-000000000000}"), QuantityCharacteristic.None);
                // From here through 01B the last group rises by one per line with no gaps. That
                // gives 28 keys from 000 to 01B, counting the None entry above.
                typeList.Add(new Guid("{00000000-0000-0000-F0AB-000000000001}"), QuantityCharacteristic.Instantaneous);
                typeList.Add(new Guid("{00000000-0000-0000-F0AB-000000000002}"), QuantityCharacteristic.Spectra);
                typeList.Add(new Guid("{00000000-0000-0000-F0AB-000000000003}"), QuantityCharacteristic.Peak);
                typeList.Add(new Guid("{00000000-0000-0000-F0AB-000000000004}"), QuantityCharacteristic.RMS);
                typeList.Add(new Guid("{00000000-0000-0000-F0AB-000000000005}"), QuantityCharacteristic.HRMS);
                typeList.Add(new Guid("{00000000-0000-0000-F0AB-000000000006}"), QuantityCharacteristic.Frequency);
                typeList.Add(new Guid("{00000000-0000-0000-F0AB-000000000007}"), QuantityCharacteristic.TotalThd);
                typeList.Add(new Guid("{00000000-0000-0000-F0AB-000000000008}"), QuantityCharacteristic.EvenThd);
                typeList.Add(new Guid("{00000000-0000-0000-F0AB-000000000009}"), QuantityCharacteristic.OddThd);
                // Worked example: a lookup with new Guid("{00000000-0000-0000-F0AB-00000000000A}")
                // finds CrestFactor. Guid equality compares values, not text, so a caller who
                // writes the last group in lower case as 00000000000a builds an equal Guid and
                // gets the same entry.
                typeList.Add(new Guid("{00000000-0000-0000-F0AB-00000000000A}"), QuantityCharacteristic.CrestFactor);
                typeList.Add(new Guid("{00000000-0000-0000-F0AB-00000000000B}"), QuantityCharacteristic.FormFactor);
                typeList.Add(new Guid("{00000000-0000-0000-F0AB-00000000000C}"), QuantityCharacteristic.ArithmeticSum);
                typeList.Add(new Guid("{00000000-0000-0000-F0AB-00000000000D}"), QuantityCharacteristic.S0S1);
                typeList.Add(new Guid("{00000000-0000-0000-F0AB-00000000000E}"), QuantityCharacteristic.S2S1);
                typeList.Add(new Guid("{00000000-0000-0000-F0AB-00000000000F}"), QuantityCharacteristic.SPos);
                typeList.Add(new Guid("{00000000-0000-0000-F0AB-000000000010}"), QuantityCharacteristic.SNeg);
                typeList.Add(new Guid("{00000000-0000-0000-F0AB-000000000011}"), QuantityCharacteristic.SZero);
                typeList.Add(new Guid("{00000000-0000-0000-F0AB-000000000012}"), QuantityCharacteristic.AverageImbalance);
                typeList.Add(new Guid("{00000000-0000-0000-F0AB-000000000013}"), QuantityCharacteristic.TotalThdRMS);
                typeList.Add(new Guid("{00000000-0000-0000-F0AB-000000000014}"), QuantityCharacteristic.OddThdRMS);
                typeList.Add(new Guid("{00000000-0000-0000-F0AB-000000000015}"), QuantityCharacteristic.EvenThdRMS);
                typeList.Add(new Guid("{00000000-0000-0000-F0AB-000000000016}"), QuantityCharacteristic.TID);
                typeList.Add(new Guid("{00000000-0000-0000-F0AB-000000000017}"), QuantityCharacteristic.TIDRMS);
                typeList.Add(new Guid("{00000000-0000-0000-F0AB-000000000018}"), QuantityCharacteristic.InterharmonicRMS);
                typeList.Add(new Guid("{00000000-0000-0000-F0AB-000000000019}"), QuantityCharacteristic.SpectraHGroup);
                typeList.Add(new Guid("{00000000-0000-0000-F0AB-00000000001A}"), QuantityCharacteristic.SpectraIGroup);
                // TIF ends the first run at 01B. Keys 01C through 050 have no entry, so a Guid in
                // that span is absent from the table.
                typeList.Add(new Guid("{00000000-0000-0000-F0AB-00000000001B}"), QuantityCharacteristic.TIF);
                // The second run covers 051 through 05E, which is 14 consecutive keys. TIFRMS sits
                // at 059 inside this run rather than next to TIF at 01B, so a key's position does
                // not follow from the value's name.
                typeList.Add(new Guid("{00000000-0000-0000-F0AB-000000000051}"), QuantityCharacteristic.FlickerMagnitudeAverage);
                typeList.Add(new Guid("{00000000-0000-0000-F0AB-000000000052}"), QuantityCharacteristic.FlickerMaximumDVV);
                typeList.Add(new Guid("{00000000-0000-0000-F0AB-000000000053}"), QuantityCharacteristic.FlickerFrequencyMaximum);
                typeList.Add(new Guid("{00000000-0000-0000-F0AB-000000000054}"), QuantityCharacteristic.FlickerMagnitudeMaximum);
                typeList.Add(new Guid("{00000000-0000-0000-F0AB-000000000055}"), QuantityCharacteristic.FlickerWeightedAverage);
                typeList.Add(new Guid("{00000000-0000-0000-F0AB-000000000056}"), QuantityCharacteristic.FlickerSpectrum);
                typeList.Add(new Guid("{00000000-0000-0000-F0AB-000000000057}"), QuantityCharacteristic.FlickerPST);
                typeList.Add(new Guid("{00000000-0000-0000-F0AB-000000000058}"), QuantityCharacteristic.FlickerPLT);
                typeList.Add(new Guid("{00000000-0000-0000-F0AB-000000000059}"), QuantityCharacteristic.TIFRMS);
                typeList.Add(new Guid("{00000000-0000-0000-F0AB-00000000005A}"), QuantityCharacteristic.FlickerPLTSlide);
                typeList.Add(new Guid("{00000000-0000-0000-F0AB-00000000005B}"), QuantityCharacteristic.FlickerPILPF);
                typeList.Add(new Guid("{00000000-0000-0000-F0AB-00000000005C}"), QuantityCharacteristic.FlickerPIMAX);
                typeList.Add(new Guid("{00000000-0000-0000-F0AB-00000000005D}"), QuantityCharacteristic.FlickerPIROOT);
                typeList.Add(new Guid("{00000000-0000-0000-F0AB-00000000005E}"), QuantityCharacteristic.FlickerPIROOTLPF);
                // IT stands alone at 090, with no entries from 05F to 08F or from 091 to 0C8.
                typeList.Add(new Guid("{00000000-0000-0000-F0AB-000000000090}"), QuantityCharacteristic.IT);
                // The last run goes from 0C9 through 123 with no gaps: in decimal that is 291 −
                // 201 + 1 = 91 keys.
                typeList.Add(new Guid("{00000000-0000-0000-F0AB-0000000000C9}"), QuantityCharacteristic.RMSDemand);
                typeList.Add(new Guid("{00000000-0000-0000-F0AB-0000000000CA}"), QuantityCharacteristic.AnsiTDF);
                typeList.Add(new Guid("{00000000-0000-0000-F0AB-0000000000CB}"), QuantityCharacteristic.KFactor);
                typeList.Add(new Guid("{00000000-0000-0000-F0AB-0000000000CC}"), QuantityCharacteristic.TotalDemandDistortion);
                typeList.Add(new Guid("{00000000-0000-0000-F0AB-0000000000CD}"), QuantityCharacteristic.RMSPeakDemand);
                // RealPower, ReactivePower and ApparentPower take consecutive keys 0CE to 0D0.
                // Their many variants are spread across the run rather than grouped under one key
                // range.
                typeList.Add(new Guid("{00000000-0000-0000-F0AB-0000000000CE}"), QuantityCharacteristic.RealPower);
                typeList.Add(new Guid("{00000000-0000-0000-F0AB-0000000000CF}"), QuantityCharacteristic.ReactivePower);
                typeList.Add(new Guid("{00000000-0000-0000-F0AB-0000000000D0}"), QuantityCharacteristic.ApparentPower);
                typeList.Add(new Guid("{00000000-0000-0000-F0AB-0000000000D1}"), QuantityCharacteristic.TruePowerFactor);
                typeList.Add(new Guid("{00000000-0000-0000-F0AB-0000000000D2}"), QuantityCharacteristic.DisplacementFactor);
                typeList.Add(new Guid("{00000000-0000-0000-F0AB-0000000000D3}"), QuantityCharacteristic.RealPowerDemand);
                typeList.Add(new Guid("{00000000-0000-0000-F0AB-0000000000D4}"), QuantityCharacteristic.ReactivePowerDemand);
                typeList.Add(new Guid("{00000000-0000-0000-F0AB-0000000000D5}"), QuantityCharacteristic.ApparentPowerDemand);
                typeList.Add(new Guid("{00000000-0000-0000-F0AB-0000000000D6}"), QuantityCharacteristic.DisplacementFactorDemand);
                typeList.Add(new Guid("{00000000-0000-0000-F0AB-0000000000D7}"), QuantityCharacteristic.TruePowerFactorDemand);
                typeList.Add(new Guid("{00000000-0000-0000-F0AB-0000000000D8}"), QuantityCharacteristic.RealPowerPredictedDemand);
                typeList.Add(new Guid("{00000000-0000-0000-F0AB-0000000000D9}"), QuantityCharacteristic.ReactivePowerPredictedDemand);
                typeList.Add(new Guid("{00000000-0000-0000-F0AB-0000000000DA}"), QuantityCharacteristic.ApparentPowerPredictedDemand);
                typeList.Add(new Guid("{00000000-0000-0000-F0AB-0000000000DB}"), QuantityCharacteristic.RealPowerCoincidentReactivePowerDemand);
                typeList.Add(new Guid("{00000000-0000-0000-F0AB-0000000000DC}"), QuantityCharacteristic.RealPowerCoincidentApparentPowerDemand);
                typeList.Add(new Guid("{00000000-0000-0000-F0AB-0000000000DD}"), QuantityCharacteristic.ReactivePowerCoincidentRealPowerDemand);
                typeList.Add(new Guid("{00000000-0000-0000-F0AB-0000000000DE}"), QuantityCharacteristic.ReactivePowerCoincidentApparentPowerDemand);
                typeList.Add(new Guid("{00000000-0000-0000-F0AB-0000000000DF}"), QuantityCharacteristic.DisplacementFactorCoincidentApparentPowerDemand);
                typeList.Add(new Guid("{00000000-0000-0000-F0AB-0000000000E0}"), QuantityCharacteristic.TruePowerFactorCoincidentApparentPowerDemand);
                typeList.Add(new Guid("{00000000-0000-0000-F0AB-0000000000E1}"), QuantityCharacteristic.TruePowerFactorCoincidentRealPowerDemand);
                typeList.Add(new Guid("{00000000-0000-0000-F0AB-0000000000E2}"), QuantityCharacteristic.TruePowerFactorCoincidentReactivePowerDemand);
                typeList.Add(new Guid("{00000000-0000-0000-F0AB-0000000000E3}"), QuantityCharacteristic.AngleFundamental);
                typeList.Add(new Guid("{00000000-0000-0000-F0AB-0000000000E4}"), QuantityCharacteristic.ReactivePowerFundamentalFrequency);
                typeList.Add(new Guid("{00000000-0000-0000-F0AB-0000000000E5}"), QuantityCharacteristic.TruePowerFactorVector);
                typeList.Add(new Guid("{00000000-0000-0000-F0AB-0000000000E6}"), QuantityCharacteristic.DisplacementFactorVector);
                typeList.Add(new Guid("{00000000-0000-0000-F0AB-0000000000E7}"), QuantityCharacteristic.ApparentPowerVector);
                typeList.Add(new Guid("{00000000-0000-0000-F0AB-0000000000E8}"), QuantityCharacteristic.ApparentPowerVectorFundamentalFrequence);
                typeList.Add(new Guid("{00000000-0000-0000-F0AB-0000000000E9}"), QuantityCharacteristic.ApparentPowerFundamentalFrequence);
                typeList.Add(new Guid("{00000000-0000-0000-F0AB-0000000000EA}"), QuantityCharacteristic.ApparentPowerCoincidentRealPowerDemand);
                typeList.Add(new Guid("{00000000-0000-0000-F0AB-0000000000EB}"), QuantityCharacteristic.ApparentPowerCoincidentReactivePowerDemand);
                typeList.Add(new Guid("{00000000-0000-0000-F0AB-0000000000EC}"), QuantityCharacteristic.TruePowerFactorArithmetic);
                typeList.Add(new Guid("{00000000-0000-0000-F0AB-0000000000ED}"), QuantityCharacteristic.DisplacementFactorArithmetic);
                typeList.Add(new Guid("{00000000-0000-0000-F0AB-0000000000EE}"), QuantityCharacteristic.ApparentPowerArithmetic);
                typeList.Add(new Guid("{00000000-0000-0000-F0AB-0000000000EF}"), QuantityCharacteristic.ApparentPowerArithmeticFundamentalFrequence);
                typeList.Add(new Guid("{00000000-0000-0000-F0AB-0000000000F0}"), QuantityCharacteristic.PeakApparentPowerDemand);
                typeList.Add(new Guid("{00000000-0000-0000-F0AB-0000000000F1}"), QuantityCharacteristic.PeakReactivePowerDemand);
                typeList.Add(new Guid("{00000000-0000-0000-F0AB-0000000000F2}"), QuantityCharacteristic.PeakRealPowerDemand);
                typeList.Add(new Guid("{00000000-0000-0000-F0AB-0000000000F3}"), QuantityCharacteristic.RealPowerNetHarmonic);
                typeList.Add(new Guid("{00000000-0000-0000-F0AB-0000000000F4}"), QuantityCharacteristic.RealPowerHarmonicUnsigned);
                typeList.Add(new Guid("{00000000-0000-0000-F0AB-0000000000F5}"), QuantityCharacteristic.RealPowerFundamentalFrequency);
                typeList.Add(new Guid("{00000000-0000-0000-F0AB-0000000000F6}"), QuantityCharacteristic.RealPowerIntegrated);
                typeList.Add(new Guid("{00000000-0000-0000-F0AB-0000000000F7}"), QuantityCharacteristic.RealPowerIntegratedPositive);
                typeList.Add(new Guid("{00000000-0000-0000-F0AB-0000000000F8}"), QuantityCharacteristic.RealPowerIntegratedPositiveFundamentalFrequency);
                typeList.Add(new Guid("{00000000-0000-0000-F0AB-0000000000F9}"), QuantityCharacteristic.RealPowerIntegratedNegative);
                typeList.Add(new Guid("{00000000-0000-0000-F0AB-0000000000FA}"), QuantityCharacteristic.RealPowerIntegratedNegativeFundamentalFrequency);
                typeList.Add(new Guid("{00000000-0000-0000-F0AB-0000000000FB}"), QuantityCharacteristic.ReactivePowerIntegrated);
                typeList.Add(new Guid("{00000000-0000-0000-F0AB-0000000000FC}"), QuantityCharacteristic.ReactivePowerIntegratedPositive);
                typeList.Add(new Guid("{00000000-0000-0000-F0AB-0000000000FD}"), QuantityCharacteristic.ReactivePowerIntegratedPositiveFundamentalFrequency);
                // At 0FE and 0FF the NegativeFundamentalFrequency variant takes the lower key and
                // plain Negative the higher one. That is the reverse of the real-power pair at 0F9
                // and 0FA. The literal-to-value pairs written here are the mapping, so changing a
                // literal to fit the naming pattern would change which stored Guid yields which
                // value.
                typeList.Add(new Guid("{00000000-0000-0000-F0AB-0000000000FE}"), QuantityCharacteristic.ReactivePowerIntegratedNegativeFundamentalFrequency);
                typeList.Add(new Guid("{00000000-0000-0000-F0AB-0000000000FF}"), QuantityCharacteristic.ReactivePowerIntegratedNegative);
                typeList.Add(new Guid("{00000000-0000-0000-F0AB-000000000100}"), QuantityCharacteristic.ApparentPowerIntegrated);
                typeList.Add(new Guid("{00000000-0000-0000-F0AB-000000000101}"), QuantityCharacteristic.ApparentPowerIntegratedFundamentalFrequency);
                typeList.Add(new Guid("{00000000-0000-0000-F0AB-000000000102}"), QuantityCharacteristic.RealPowerIvlIntegrated);
                typeList.Add(new Guid("{00000000-0000-0000-F0AB-000000000103}"), QuantityCharacteristic.RealPowerIvlIntegratedPositive);
                typeList.Add(new Guid("{00000000-0000-0000-F0AB-000000000104}"), QuantityCharacteristic.RealPowerIvlIntegratedPositiveFundamentalFrequency);
                typeList.Add(new Guid("{00000000-0000-0000-F0AB-000000000105}"), QuantityCharacteristic.RealPowerIvlIntegratedNegative);
                typeList.Add(new Guid("{00000000-0000-0000-F0AB-000000000106}"), QuantityCharacteristic.RealPowerIvlIntegratedNegativeFundamentalFrequency);
                typeList.Add(new Guid("{00000000-0000-0000-F0AB-000000000107}"), QuantityCharacteristic.ReactivePowerIvlIntegrated);
                typeList.Add(new Guid("{00000000-0000-0000-F0AB-000000000108}"), QuantityCharacteristic.ReactivePowerIvlIntegratedPositive);
                typeList.Add(new Guid("{00000000-0000-0000-F0AB-000000000109}"), QuantityCharacteristic.ReactivePowerIvlIntegratedPositiveFundamentalFrequency);
                // The same ordering recurs here: 10A carries the NegativeFundamentalFrequency
                // variant and 10B plain Negative, while the real-power pair at 105 and 106 runs
                // the other way.
                typeList.Add(new Guid("{00000000-0000-0000-F0AB-00000000010A}"), QuantityCharacteristic.ReactivePowerIvlIntegratedNegativeFundamentalFrequency);
                typeList.Add(new Guid("{00000000-0000-0000-F0AB-00000000010B}"), QuantityCharacteristic.ReactivePowerIvlIntegratedNegative);
                typeList.Add(new Guid("{00000000-0000-0000-F0AB-00000000010C}"), QuantityCharacteristic.ApparentPowerIvlIntegrated);
                typeList.Add(new Guid("{00000000-0000-0000-F0AB-00000000010D}"), QuantityCharacteristic.ApparentPowerIvlIntegratedFundamentalFrequency);
                // From 10E the run continues without gaps, and the names no longer follow the
                // power series. Neighbouring keys therefore say nothing about a value.
                typeList.Add(new Guid("{00000000-0000-0000-F0AB-00000000010E}"), QuantityCharacteristic.DAxisField);
                typeList.Add(new Guid("{00000000-0000-0000-F0AB-00000000010F}"), QuantityCharacteristic.QAxis);
                typeList.Add(new Guid("{00000000-0000-0000-F0AB-000000000110}"), QuantityCharacteristic.Rotational);
                typeList.Add(new Guid("{00000000-0000-0000-F0AB-000000000111}"), QuantityCharacteristic.DAxis);
                typeList.Add(new Guid("{00000000-0000-0000-F0AB-000000000112}"), QuantityCharacteristic.Linear);
                typeList.Add(new Guid("{00000000-0000-0000-F0AB-000000000113}"), QuantityCharacteristic.TransferFunction);
                typeList.Add(new Guid("{00000000-0000-0000-F0AB-000000000114}"), QuantityCharacteristic.Status);
                typeList.Add(new Guid("{00000000-0000-0000-F0AB-000000000115}"), QuantityCharacteristic.FlickerPINST);
                typeList.Add(new Guid("{00000000-0000-0000-F0AB-000000000116}"), QuantityCharacteristic.Jerk);
                typeList.Add(new Guid("{00000000-0000-0000-F0AB-000000000117}"), QuantityCharacteristic.Velocity);
                typeList.Add(new Guid("{00000000-0000-0000-F0AB-000000000118}"), QuantityCharacteristic.HRMSTripLen);
                typeList.Add(new Guid("{00000000-0000-0000-F0AB-000000000119}"), QuantityCharacteristic.HRMSEven);
                typeList.Add(new Guid("{00000000-0000-0000-F0AB-00000000011A}"), QuantityCharacteristic.Acceleration);
                typeList.Add(new Guid("{00000000-0000-0000-F0AB-00000000011B}"), QuantityCharacteristic.TimeOffset);
                typeList.Add(new Guid("{00000000-0000-0000-F0AB-00000000011C}"), QuantityCharacteristic.Duration);
                typeList.Add(new Guid("{00000000-0000-0000-F0AB-00000000011D}"), QuantityCharacteristic.RVCDeltaUss);
                typeList.Add(new Guid("{00000000-0000-0000-F0AB-00000000011E}"), QuantityCharacteristic.THDTripLen);
                typeList.Add(new Guid("{00000000-0000-0000-F0AB-00000000011F}"), QuantityCharacteristic.RelativeHumidity);
                typeList.Add(new Guid("{00000000-0000-0000-F0AB-000000000120}"), QuantityCharacteristic.RVCDeltaUmax);
                typeList.Add(new Guid("{00000000-0000-0000-F0AB-000000000121}"), QuantityCharacteristic.HRMSOdd);
                typeList.Add(new Guid("{00000000-0000-0000-F0AB-000000000122}"), QuantityCharacteristic.Temperature);
                // FrequencyHistogram at 123 holds the highest key in the table. A new entry needs
                // both an existing QuantityCharacteristic member and a key not used above; a
                // reused key throws on Add and goes to the catch below.
                typeList.Add(new Guid("{00000000-0000-0000-F0AB-000000000123}"), QuantityCharacteristic.FrequencyHistogram);
            }
            catch (Exception ex)
            {
                // Hands the exception, this instance and the dictionary in its partly filled state
                // to ExceptionLogger.Error.
                ExceptionLogger.Error(ex, this, typeList);
                // A bare throw rethrows the same exception with its original stack trace, so the
                // caller still sees the failure and the dictionary stays partly filled.
                throw;
            }
            return;
        }
    }
}
