namespace DraraLix.PowerQuality
{
    /// <summary>
    /// Texts of the power quality views (Strings): their resource is not part of the source, so each
    /// reads as the plainest text of its name.
    /// </summary>
    public static class Strings
    {
        /// <summary>
        /// Public consts: other assemblies copy these texts in when they build, so a changed text
        /// reaches them only after they are rebuilt.
        /// </summary>
        public const string Ach1 = "Phase A";
        public const string ActivePower = "Active power";
        /// <summary>
        /// These three names carry more than their text. Each holds only the phase, so a view that
        /// uses them needs its own label for the quantity.
        /// </summary>
        public const string ActivePowerPhaseB = "Phase B";
        public const string ActivePowerPhaseC = "Phase C";
        public const string ActivePowerPhaseNeutral = "Neutral";
        public const string AngularDifference = "Angular difference";
        public const string ApparentPower = "Apparent power";
        public const string Average = "Average";
        public const string Comment = "Comment";
        public const string ControlForDownload = "Control for download";
        public const string CosPhi = "Cos phi";
        public const string Current = "Current";
        public const string Currents = "Currents";
        public const string DirectSequence = "Direct sequence";
        public const string Distortion = "Distortion";
        public const string EnergyTreeBaseText = "Energy";
        public const string EvenTHD = "Even THD";
        public const string Events = "Events";
        public const string Frequency = "Frequency";
        public const string FrequencyMax = "Frequency max";
        public const string FrequencyMin = "Frequency min";
        public const string HarmonicOrder = "Harmonic order";
        /// <summary>
        /// Harmonics and plain values run from 1 to 7 here, interharmonics only from 1 to 4.
        /// </summary>
        public const string HarmonicV1_N = "Harmonic V1 N";
        public const string HarmonicV2_N = "Harmonic V2 N";
        public const string HarmonicV3_N = "Harmonic V3 N";
        public const string HarmonicV4_N = "Harmonic V4 N";
        public const string HarmonicV5_N = "Harmonic V5 N";
        public const string HarmonicV6_N = "Harmonic V6 N";
        public const string HarmonicV7_N = "Harmonic V7 N";
        public const string Harmonics = "Harmonics";
        public const string HistoricalTreeError = "Historical tree error";
        public const string InterharmonicOrder = "Interharmonic order";
        public const string InterharmonicV1_N = "Interharmonic V1 N";
        public const string InterharmonicV2_N = "Interharmonic V2 N";
        public const string InterharmonicV3_N = "Interharmonic V3 N";
        public const string InterharmonicV4_N = "Interharmonic V4 N";
        public const string Limit = "Limit";
        public const string Long = "Long";
        public const string Magnitude = "Magnitude";
        public const string Maximum = "Maximum";
        public const string Minimum = "Minimum";
        public const string Negative = "Negative";
        public const string NoLicenseForFunctionMessage = "No license for function message";
        public const string OddTHD = "Odd THD";
        public const string Phase = "Phase";
        public const string Phasors = "Phasors";
        public const string PositivePhase = "Positive";
        public const string PowerFactor = "Power factor";
        public const string ReactivePower = "Reactive power";
        public const string ReverseSequence = "Reverse sequence";
        public const string Short = "Short";
        public const string SymmetricalRatio = "Symmetrical ratio";
        public const string THD = "THD";
        public const string TextComment = "Text comment";
        public const string TextDashCharacter = "-";
        public const string TextDate = "Text date";
        public const string TextEmpty = "";
        /// <summary>
        /// THD and Thd differ only in case and hold different texts. C# names are case-sensitive,
        /// so the case of a reference picks the text.
        /// </summary>
        public const string Thd = "Thd";
        public const string TotalConsumption = "Total consumption";
        public const string TotalLoss = "Total loss";
        public const string TreeItemText = "Statistical values";
        public const string Unbalance = "Unbalance";
        public const string V1_N = "V1 N";
        public const string V2_N = "V2 N";
        public const string V3_N = "V3 N";
        public const string V4_N = "V4 N";
        public const string V5_N = "V5 N";
        public const string V6_N = "V6 N";
        public const string V7_N = "V7 N";
        public const string VirtualMeters = "Virtual meters";
        public const string Voltage = "Voltage";
        public const string Voltages = "Voltages";
        public const string Zero = "Zero";
        public const string ZeroSequence = "Zero sequence";
    }
}
