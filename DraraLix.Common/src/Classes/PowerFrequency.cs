/*
 * Holds two parallel sets of measurement figures, suffixed 1 and 2, as plain get/set properties
 * over private fields, plus three auto-properties with export values for set 1. Nothing is
 * computed or checked here: each setter stores its value as given, and a reader gets back exactly
 * what the last writer put in.
 */
namespace DraraLix.Common.Classes
{
    public class PowerFrequency
    {
        /// <summary>
        /// Fields ending in 1 back the properties ending in 1, and fields ending in 2 back those
        /// ending in 2. Each set has the same seven-member layout: min, mean, max, low and high
        /// violation values, data quality and a result string.
        /// </summary>
        private double _measuredMin1;
        private double _measuredMean1;
        private double _measuredMax1;
        private double _violationsLow1;
        private double _violationsHigh1;
        private double _dataQuality1;
        private string _result1;

        private double _measuredMin2;
        private double _measuredMean2;
        private double _measuredMax2;
        private double _violationsLow2;
        private double _violationsHigh2;
        private double _dataQuality2;
        private string _result2;

        /// <summary>
        /// The constructor sets nothing, so every double starts at 0.0 and Result1, Result2 and
        /// ResultExport1 start as null until a caller assigns them.
        /// </summary>
        public PowerFrequency()
        {
        }

        // Properties
        public double MeasuredMin1
        {
            get { return _measuredMin1; }
            set { _measuredMin1 = value; }
        }

        public double MeasuredMean1
        {
            get { return _measuredMean1; }
            set { _measuredMean1 = value; }
        }

        public double MeasuredMax1
        {
            get { return _measuredMax1; }
            set { _measuredMax1 = value; }
        }

        /// <summary>
        /// Stored without range checks; the class keeps no link between the low and high values or
        /// to min, mean and max.
        /// </summary>
        public double ViolationsLow1
        {
            get { return _violationsLow1; }
            set { _violationsLow1 = value; }
        }

        public double ViolationsHigh1
        {
            get { return _violationsHigh1; }
            set { _violationsHigh1 = value; }
        }

        public double DataQuality1
        {
            get { return _dataQuality1; }
            set { _dataQuality1 = value; }
        }

        public string Result1
        {
            get { return _result1; }
            set { _result1 = value; }
        }

        public double MeasuredMin2
        {
            get { return _measuredMin2; }
            set { _measuredMin2 = value; }
        }

        public double MeasuredMean2
        {
            get { return _measuredMean2; }
            set { _measuredMean2 = value; }
        }

        public double MeasuredMax2
        {
            get { return _measuredMax2; }
            set { _measuredMax2 = value; }
        }

        public double ViolationsLow2
        {
            get { return _violationsLow2; }
            set { _violationsLow2 = value; }
        }

        public double ViolationsHigh2
        {
            get { return _violationsHigh2; }
            set { _violationsHigh2 = value; }
        }

        public double DataQuality2
        {
            get { return _dataQuality2; }
            set { _dataQuality2 = value; }
        }

        public string Result2
        {
            get { return _result2; }
            set { _result2 = value; }
        }

        /// <summary>
        /// The first band's result and shares as the export shows them.
        /// </summary>
        public string ResultExport1 { get; set; }
        /// <summary>
        /// These auto-properties have their own hidden storage, so setting ViolationsLowExport1
        /// leaves ViolationsLow1 unchanged, and the reverse holds too.
        /// </summary>
        public double ViolationsLowExport1 { get; set; }
        public double ViolationsHighExport1 { get; set; }
    }
}
