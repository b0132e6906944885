namespace DraraLix.Common.Classes
{
    #region usings

    using System.Collections.Generic;

    #endregion

    /// <summary>
    ///   Single device summary data class: each measurement in a standard has a dictionary of
    ///   values within limits, out of limits and with missing data
    /// </summary>
    public class SummaryInfo
    {
        #region Constructors and Destructors

        /// <summary>
        ///   Initializes a new instance of the <see cref="SummaryInfo" /> class with empty dictionaries
        /// </summary>
        public SummaryInfo()
        {
            // Every dictionary starts empty here rather than null, so callers can add to or read
            // any property straight after construction without a null check. The setters are
            // public, though, so a caller can still replace a dictionary with null, and later
            // readers would then throw.
            this.PowerWithinLimits = new Dictionary<int, float>();
            this.PowerOutOfLimits = new Dictionary<int, float>();
            this.PowerMissingData = new Dictionary<int, float>();
            // The plain, 2 and 3 names are separate variants of the same measurement. Each variant
            // gets its own independent set of three dictionaries, and nothing here copies or links
            // figures between variants.
            this.VariationsWithinLimits = new Dictionary<int, float>();
            this.VariationsOutOfLimits = new Dictionary<int, float>();
            this.VariationsMissingData = new Dictionary<int, float>();
            this.Variations2WithinLimits = new Dictionary<int, float>();
            this.Variations2OutOfLimits = new Dictionary<int, float>();
            this.Variations2MissingData = new Dictionary<int, float>();
            this.Variations3WithinLimits = new Dictionary<int, float>();
            this.Variations3OutOfLimits = new Dictionary<int, float>();
            this.Variations3MissingData = new Dictionary<int, float>();
            this.FlickerWithinLimits = new Dictionary<int, float>();
            this.FlickerOutOfLimits = new Dictionary<int, float>();
            this.FlickerMissingData = new Dictionary<int, float>();
            this.Flicker2WithinLimits = new Dictionary<int, float>();
            this.Flicker2OutOfLimits = new Dictionary<int, float>();
            this.Flicker2MissingData = new Dictionary<int, float>();
            this.Flicker3WithinLimits = new Dictionary<int, float>();
            this.Flicker3OutOfLimits = new Dictionary<int, float>();
            this.Flicker3MissingData = new Dictionary<int, float>();
            this.UnbalanceWithinLimits = new Dictionary<int, float>();
            this.UnbalanceOutOfLimits = new Dictionary<int, float>();
            this.UnbalanceMissingData = new Dictionary<int, float>();
            this.ThdWithinLimits = new Dictionary<int, float>();
            this.ThdOutOfLimits = new Dictionary<int, float>();
            this.ThdMissingData = new Dictionary<int, float>();
            this.Thd2WithinLimits = new Dictionary<int, float>();
            this.Thd2OutOfLimits = new Dictionary<int, float>();
            this.Thd2MissingData = new Dictionary<int, float>();
            this.Thd3WithinLimits = new Dictionary<int, float>();
            this.Thd3OutOfLimits = new Dictionary<int, float>();
            this.Thd3MissingData = new Dictionary<int, float>();
            // Harmonics and Interharmonics follow the same layout as the other measurements: three
            // dictionaries per variant, all keyed by int. Nothing in this class limits which keys
            // may be stored.
            this.HarmonicsWithinLimits = new Dictionary<int, float>();
            this.HarmonicsOutOfLimits = new Dictionary<int, float>();
            this.HarmonicsMissingData = new Dictionary<int, float>();
            this.Harmonics2WithinLimits = new Dictionary<int, float>();
            this.Harmonics2OutOfLimits = new Dictionary<int, float>();
            this.Harmonics2MissingData = new Dictionary<int, float>();
            this.Harmonics3WithinLimits = new Dictionary<int, float>();
            this.Harmonics3OutOfLimits = new Dictionary<int, float>();
            this.Harmonics3MissingData = new Dictionary<int, float>();
            this.InterharmonicsWithinLimits = new Dictionary<int, float>();
            this.InterharmonicsOutOfLimits = new Dictionary<int, float>();
            this.InterharmonicsMissingData = new Dictionary<int, float>();
            this.Interharmonics2WithinLimits = new Dictionary<int, float>();
            this.Interharmonics2OutOfLimits = new Dictionary<int, float>();
            this.Interharmonics2MissingData = new Dictionary<int, float>();
            this.Interharmonics3WithinLimits = new Dictionary<int, float>();
            this.Interharmonics3OutOfLimits = new Dictionary<int, float>();
            // This is the last allocation. The constructor ends with 51 empty dictionaries, made
            // up of 17 measurement variants times 3 categories.
            this.Interharmonics3MissingData = new Dictionary<int, float>();
        }

        #endregion

        #region Public Properties

        /// <summary>
        ///   Gets or sets the PowerWithinLimits
        /// </summary>
        public Dictionary<int, float> PowerWithinLimits { get; set; }

        /// <summary>
        ///   Gets or sets the PowerOutOfLimits
        /// </summary>
        public Dictionary<int, float> PowerOutOfLimits { get; set; }

        /// <summary>
        ///   Gets or sets the PowerMissingData
        /// </summary>
        public Dictionary<int, float> PowerMissingData { get; set; }

        /// <summary>
        ///   Gets or sets the VariationsWithinLimits
        /// </summary>
        public Dictionary<int, float> VariationsWithinLimits { get; set; }

        /// <summary>
        ///   Gets or sets the VariationsOutOfLimits
        /// </summary>
        public Dictionary<int, float> VariationsOutOfLimits { get; set; }

        /// <summary>
        ///   Gets or sets the VariationsMissingData
        /// </summary>
        public Dictionary<int, float> VariationsMissingData { get; set; }

        /// <summary>
        ///   Gets or sets the Variations2WithinLimits
        /// </summary>
        public Dictionary<int, float> Variations2WithinLimits { get; set; }

        /// <summary>
        ///   Gets or sets the Variations2OutOfLimits
        /// </summary>
        public Dictionary<int, float> Variations2OutOfLimits { get; set; }

        /// <summary>
        ///   Gets or sets the Variations2MissingData
        /// </summary>
        public Dictionary<int, float> Variations2MissingData { get; set; }

        /// <summary>
        ///   Gets or sets the Variations3WithinLimits
        /// </summary>
        public Dictionary<int, float> Variations3WithinLimits { get; set; }

        /// <summary>
        ///   Gets or sets the Variations3OutOfLimits
        /// </summary>
        public Dictionary<int, float> Variations3OutOfLimits { get; set; }

        /// <summary>
        ///   Gets or sets the Variations3MissingData
        /// </summary>
        public Dictionary<int, float> Variations3MissingData { get; set; }

        /// <summary>
        ///   Gets or sets the FlickerWithinLimits
        /// </summary>
        public Dictionary<int, float> FlickerWithinLimits { get; set; }

        /// <summary>
        ///   Gets or sets the FlickerOutOfLimits
        /// </summary>
        public Dictionary<int, float> FlickerOutOfLimits { get; set; }

        /// <summary>
        ///   Gets or sets the FlickerMissingData
        /// </summary>
        public Dictionary<int, float> FlickerMissingData { get; set; }

        /// <summary>
        ///   Gets or sets the Flicker2WithinLimits
        /// </summary>
        public Dictionary<int, float> Flicker2WithinLimits { get; set; }

        /// <summary>
        ///   Gets or sets the Flicker2OutOfLimits
        /// </summary>
        public Dictionary<int, float> Flicker2OutOfLimits { get; set; }

        /// <summary>
        ///   Gets or sets the Flicker2MissingData
        /// </summary>
        public Dictionary<int, float> Flicker2MissingData { get; set; }

        /// <summary>
        ///   Gets or sets the Flicker3WithinLimits
        /// </summary>
        public Dictionary<int, float> Flicker3WithinLimits { get; set; }

        /// <summary>
        ///   Gets or sets the Flicker3OutOfLimits
        /// </summary>
        public Dictionary<int, float> Flicker3OutOfLimits { get; set; }

        /// <summary>
        ///   Gets or sets the Flicker3MissingData
        /// </summary>
        public Dictionary<int, float> Flicker3MissingData { get; set; }

        /// <summary>
        ///   Gets or sets the UnbalanceWithinLimits
        /// </summary>
        public Dictionary<int, float> UnbalanceWithinLimits { get; set; }

        /// <summary>
        ///   Gets or sets the UnbalanceOutOfLimits
        /// </summary>
        public Dictionary<int, float> UnbalanceOutOfLimits { get; set; }

        /// <summary>
        ///   Gets or sets the UnbalanceMissingData
        /// </summary>
        public Dictionary<int, float> UnbalanceMissingData { get; set; }

        /// <summary>
        ///   Gets or sets the ThdWithinLimits
        /// </summary>
        public Dictionary<int, float> ThdWithinLimits { get; set; }

        /// <summary>
        ///   Gets or sets the ThdOutOfLimits
        /// </summary>
        public Dictionary<int, float> ThdOutOfLimits { get; set; }

        /// <summary>
        ///   Gets or sets the ThdMissingData
        /// </summary>
        public Dictionary<int, float> ThdMissingData { get; set; }

        /// <summary>
        ///   Gets or sets the Thd2WithinLimits
        /// </summary>
        public Dictionary<int, float> Thd2WithinLimits { get; set; }

        /// <summary>
        ///   Gets or sets the Thd2OutOfLimits
        /// </summary>
        public Dictionary<int, float> Thd2OutOfLimits { get; set; }

        /// <summary>
        ///   Gets or sets the Thd2MissingData
        /// </summary>
        public Dictionary<int, float> Thd2MissingData { get; set; }

        /// <summary>
        ///   Gets or sets the Thd3WithinLimits
        /// </summary>
        public Dictionary<int, float> Thd3WithinLimits { get; set; }

        /// <summary>
        ///   Gets or sets the Thd3OutOfLimits
        /// </summary>
        public Dictionary<int, float> Thd3OutOfLimits { get; set; }

        /// <summary>
        ///   Gets or sets the Thd3MissingData
        /// </summary>
        public Dictionary<int, float> Thd3MissingData { get; set; }

        /// <summary>
        ///   Gets or sets the HarmonicsWithinLimits
        /// </summary>
        public Dictionary<int, float> HarmonicsWithinLimits { get; set; }

        /// <summary>
        ///   Gets or sets the HarmonicsOutOfLimits
        /// </summary>
        public Dictionary<int, float> HarmonicsOutOfLimits { get; set; }

        /// <summary>
        ///   Gets or sets the HarmonicsMissingData
        /// </summary>
        public Dictionary<int, float> HarmonicsMissingData { get; set; }

        /// <summary>
        ///   Gets or sets the Harmonics2WithinLimits
        /// </summary>
        public Dictionary<int, float> Harmonics2WithinLimits { get; set; }

        /// <summary>
        ///   Gets or sets the Harmonics2OutOfLimits
        /// </summary>
        public Dictionary<int, float> Harmonics2OutOfLimits { get; set; }

        /// <summary>
        ///   Gets or sets the Harmonics2MissingData
        /// </summary>
        public Dictionary<int, float> Harmonics2MissingData { get; set; }

        /// <summary>
        ///   Gets or sets the Harmonics3WithinLimits
        /// </summary>
        public Dictionary<int, float> Harmonics3WithinLimits { get; set; }

        /// <summary>
        ///   Gets or sets the Harmonics3OutOfLimits
        /// </summary>
        public Dictionary<int, float> Harmonics3OutOfLimits { get; set; }

        /// <summary>
        ///   Gets or sets the Harmonics3MissingData
        /// </summary>
        public Dictionary<int, float> Harmonics3MissingData { get; set; }

        /// <summary>
        ///   Gets or sets the InterharmonicsWithinLimits
        /// </summary>
        public Dictionary<int, float> InterharmonicsWithinLimits { get; set; }

        /// <summary>
        ///   Gets or sets the InterharmonicsOutOfLimits
        /// </summary>
        public Dictionary<int, float> InterharmonicsOutOfLimits { get; set; }

        /// <summary>
        ///   Gets or sets the InterharmonicsMissingData
        /// </summary>
        public Dictionary<int, float> InterharmonicsMissingData { get; set; }

        /// <summary>
        ///   Gets or sets the Interharmonics2WithinLimits
        /// </summary>
        public Dictionary<int, float> Interharmonics2WithinLimits { get; set; }

        /// <summary>
        ///   Gets or sets the Interharmonics2OutOfLimits
        /// </summary>
        public Dictionary<int, float> Interharmonics2OutOfLimits { get; set; }

        /// <summary>
        ///   Gets or sets the Interharmonics2MissingData
        /// </summary>
        public Dictionary<int, float> Interharmonics2MissingData { get; set; }

        /// <summary>
        ///   Gets or sets the Interharmonics3WithinLimits
        /// </summary>
        public Dictionary<int, float> Interharmonics3WithinLimits { get; set; }

        /// <summary>
        ///   Gets or sets the Interharmonics3OutOfLimits
        /// </summary>
        public Dictionary<int, float> Interharmonics3OutOfLimits { get; set; }

        /// <summary>
        ///   Gets or sets the Interharmonics3MissingData
        /// </summary>
        public Dictionary<int, float> Interharmonics3MissingData { get; set; }

        #endregion
    }
}
