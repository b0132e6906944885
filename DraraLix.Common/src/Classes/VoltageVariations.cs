/*
 * Holds six groups of voltage measurement figures as pass-through properties over private fields.
 * The U1, U2 and U3 prefixes each appear once with suffix 1 and once with suffix 2. The
 * constructor zeroes every numeric field, and callers fill in the values through the setters. No
 * member computes, validates or links one value to another, so the object carries whatever the
 * last writer stored.
 */
namespace DraraLix.Common.Classes
{
    public class VoltageVariations
    {
        /// <summary>
        /// Each group holds seven fields: min, mean, max, low and high violation values, data
        /// quality and a result string. That gives 36 doubles and 6 strings in all.
        /// </summary>
        private double _u1MeasuredMin1;
        private double _u1MeasuredMean1;
        private double _u1MeasuredMax1;
        private double _u1ViolationsLow1;
        private double _u1ViolationsHigh1;
        private double _u1DataQuality1;
        private string _u1Result1;

        private double _u2MeasuredMin1;
        private double _u2MeasuredMean1;
        private double _u2MeasuredMax1;
        private double _u2ViolationsLow1;
        private double _u2ViolationsHigh1;
        private double _u2DataQuality1;
        private string _u2Result1;

        private double _u3MeasuredMin1;
        private double _u3MeasuredMean1;
        private double _u3MeasuredMax1;
        private double _u3ViolationsLow1;
        private double _u3ViolationsHigh1;
        private double _u3DataQuality1;
        private string _u3Result1;

        /// <summary>
        /// The suffix-2 groups mirror the suffix-1 groups above member for member. Adding a field
        /// to one layout needs the matching field, zeroing line and property in the other to keep
        /// the names parallel.
        /// </summary>
        private double _u1MeasuredMin2;
        private double _u1MeasuredMean2;
        private double _u1MeasuredMax2;
        private double _u1ViolationsLow2;
        private double _u1ViolationsHigh2;
        private double _u1DataQuality2;
        private string _u1Result2;

        private double _u2MeasuredMin2;
        private double _u2MeasuredMean2;
        private double _u2MeasuredMax2;
        private double _u2ViolationsLow2;
        private double _u2ViolationsHigh2;
        private double _u2DataQuality2;
        private string _u2Result2;

        private double _u3MeasuredMin2;
        private double _u3MeasuredMean2;
        private double _u3MeasuredMax2;
        private double _u3ViolationsLow2;
        private double _u3ViolationsHigh2;
        private double _u3DataQuality2;
        private string _u3Result2;

        /// <summary>
        /// Writes 0.0 to all 36 double fields, which is the value they would hold by default
        /// anyway. It leaves the six result strings null, so a new instance reads zero for every
        /// numeric property and null for every U*Result* property.
        /// </summary>
        public VoltageVariations()
        {
            _u1MeasuredMin1 = 0.0;
            _u1MeasuredMean1 = 0.0;
            _u1MeasuredMax1 = 0.0;
            _u1ViolationsLow1 = 0.0;
            _u1ViolationsHigh1 = 0.0;
            _u1DataQuality1 = 0.0;

            _u2MeasuredMin1 = 0.0;
            _u2MeasuredMean1 = 0.0;
            _u2MeasuredMax1 = 0.0;
            _u2ViolationsLow1 = 0.0;
            _u2ViolationsHigh1 = 0.0;
            _u2DataQuality1 = 0.0;

            _u3MeasuredMin1 = 0.0;
            _u3MeasuredMean1 = 0.0;
            _u3MeasuredMax1 = 0.0;
            _u3ViolationsLow1 = 0.0;
            _u3ViolationsHigh1 = 0.0;
            _u3DataQuality1 = 0.0;

            // From here the suffix-2 fields are zeroed in the same U1, U2, U3 order as the
            // suffix-1 block above.
            _u1MeasuredMin2 = 0.0;
            _u1MeasuredMean2 = 0.0;
            _u1MeasuredMax2 = 0.0;
            _u1ViolationsLow2 = 0.0;
            _u1ViolationsHigh2 = 0.0;
            _u1DataQuality2 = 0.0;

            _u2MeasuredMin2 = 0.0;
            _u2MeasuredMean2 = 0.0;
            _u2MeasuredMax2 = 0.0;
            _u2ViolationsLow2 = 0.0;
            _u2ViolationsHigh2 = 0.0;
            _u2DataQuality2 = 0.0;

            _u3MeasuredMin2 = 0.0;
            _u3MeasuredMean2 = 0.0;
            _u3MeasuredMax2 = 0.0;
            _u3ViolationsLow2 = 0.0;
            _u3ViolationsHigh2 = 0.0;
            _u3DataQuality2 = 0.0;
        }
        // Properties
        #region Voltage variation 1
        public double U1MeasuredMin1
        {
            // The region labelled variation 1 holds the U1 members with suffix 1. As in every
            // region, the getters and setters pass values through with no validation or
            // conversion.
            get { return _u1MeasuredMin1; }
            set { _u1MeasuredMin1 = value; }
        }

        public double U1MeasuredMean1
        {
            get { return _u1MeasuredMean1; }
            set { _u1MeasuredMean1 = value; }
        }

        public double U1MeasuredMax1
        {
            get { return _u1MeasuredMax1; }
            set { _u1MeasuredMax1 = value; }
        }

        /// <summary>
        /// The low and high violation values are independent fields. The class keeps no ordering or
        /// sum between them, or between min, mean and max, so any combination a caller sets is
        /// stored as is.
        /// </summary>
        public double U1ViolationsLow1
        {
            get { return _u1ViolationsLow1; }
            set { _u1ViolationsLow1 = value; }
        }

        public double U1ViolationsHigh1
        {
            get { return _u1ViolationsHigh1; }
            set { _u1ViolationsHigh1 = value; }
        }

        /// <summary>
        /// No range is enforced on this value. Because the constructor stores 0.0, a reader cannot
        /// tell a group that was never filled from one whose data quality was set to zero.
        /// </summary>
        public double U1DataQuality1
        {
            get { return _u1DataQuality1; }
            set { _u1DataQuality1 = value; }
        }

        /// <summary>
        /// The constructor does not set this member, unlike the six doubles in the group, so it
        /// reads null on a fresh instance.
        /// </summary>
        public string U1Result1
        {
            get { return _u1Result1; }
            set { _u1Result1 = value; }
        }
        #endregion
        #region Voltage variation 2

        /// <summary>
        /// Region 2 holds the U2 prefix with suffix 1.
        /// </summary>
        public double U2MeasuredMin1
        {
            get { return _u2MeasuredMin1; }
            set { _u2MeasuredMin1 = value; }
        }

        public double U2MeasuredMean1
        {
            get { return _u2MeasuredMean1; }
            set { _u2MeasuredMean1 = value; }
        }

        public double U2MeasuredMax1
        {
            get { return _u2MeasuredMax1; }
            set { _u2MeasuredMax1 = value; }
        }

        public double U2ViolationsLow1
        {
            get { return _u2ViolationsLow1; }
            set { _u2ViolationsLow1 = value; }
        }

        public double U2ViolationsHigh1
        {
            get { return _u2ViolationsHigh1; }
            set { _u2ViolationsHigh1 = value; }
        }

        public double U2DataQuality1
        {
            get { return _u2DataQuality1; }
            set { _u2DataQuality1 = value; }
        }

        public string U2Result1
        {
            get { return _u2Result1; }
            set { _u2Result1 = value; }
        }
        #endregion
        #region Voltage variation 3
        /// <summary>
        /// Region 3 holds the U3 prefix with suffix 1, which completes the suffix-1 set.
        /// </summary>
        public double U3MeasuredMin1
        {
            get { return _u3MeasuredMin1; }
            set { _u3MeasuredMin1 = value; }
        }

        public double U3MeasuredMean1
        {
            get { return _u3MeasuredMean1; }
            set { _u3MeasuredMean1 = value; }
        }

        public double U3MeasuredMax1
        {
            get { return _u3MeasuredMax1; }
            set { _u3MeasuredMax1 = value; }
        }

        public double U3ViolationsLow1
        {
            get { return _u3ViolationsLow1; }
            set { _u3ViolationsLow1 = value; }
        }

        public double U3ViolationsHigh1
        {
            get { return _u3ViolationsHigh1; }
            set { _u3ViolationsHigh1 = value; }
        }

        public double U3DataQuality1
        {
            get { return _u3DataQuality1; }
            set { _u3DataQuality1 = value; }
        }

        public string U3Result1
        {
            get { return _u3Result1; }
            set { _u3Result1 = value; }
        }
        #endregion
        #region Voltage variation 4
        /// <summary>
        /// Region numbers do not follow the property suffixes. Region n, for n from 4 to 6, holds
        /// prefix U(n-3) with suffix 2. For example, region 4 here is U1 with suffix 2, and region
        /// 6 below is U3 with suffix 2.
        /// </summary>
        public double U1MeasuredMin2
        {
            get { return _u1MeasuredMin2; }
            set { _u1MeasuredMin2 = value; }
        }

        public double U1MeasuredMean2
        {
            get { return _u1MeasuredMean2; }
            set { _u1MeasuredMean2 = value; }
        }

        public double U1MeasuredMax2
        {
            get { return _u1MeasuredMax2; }
            set { _u1MeasuredMax2 = value; }
        }

        public double U1ViolationsLow2
        {
            get { return _u1ViolationsLow2; }
            set { _u1ViolationsLow2 = value; }
        }

        public double U1ViolationsHigh2
        {
            get { return _u1ViolationsHigh2; }
            set { _u1ViolationsHigh2 = value; }
        }

        public double U1DataQuality2
        {
            get { return _u1DataQuality2; }
            set { _u1DataQuality2 = value; }
        }

        public string U1Result2
        {
            get { return _u1Result2; }
            set { _u1Result2 = value; }
        }
        #endregion
        #region Voltage variation 5

        /// <summary>
        /// Region 5 holds the U2 prefix with suffix 2.
        /// </summary>
        public double U2MeasuredMin2
        {
            get { return _u2MeasuredMin2; }
            set { _u2MeasuredMin2 = value; }
        }

        public double U2MeasuredMean2
        {
            get { return _u2MeasuredMean2; }
            set { _u2MeasuredMean2 = value; }
        }

        public double U2MeasuredMax2
        {
            get { return _u2MeasuredMax2; }
            set { _u2MeasuredMax2 = value; }
        }

        public double U2ViolationsLow2
        {
            get { return _u2ViolationsLow2; }
            set { _u2ViolationsLow2 = value; }
        }

        public double U2ViolationsHigh2
        {
            get { return _u2ViolationsHigh2; }
            set { _u2ViolationsHigh2 = value; }
        }

        public double U2DataQuality2
        {
            get { return _u2DataQuality2; }
            set { _u2DataQuality2 = value; }
        }

        public string U2Result2
        {
            get { return _u2Result2; }
            set { _u2Result2 = value; }
        }
        #endregion
        #region Voltage variation 6

        /// <summary>
        /// Region 6 holds the U3 prefix with suffix 2, the last of the six groups.
        /// </summary>
        public double U3MeasuredMin2
        {
            get { return _u3MeasuredMin2; }
            set { _u3MeasuredMin2 = value; }
        }

        public double U3MeasuredMean2
        {
            get { return _u3MeasuredMean2; }
            set { _u3MeasuredMean2 = value; }
        }

        public double U3MeasuredMax2
        {
            get { return _u3MeasuredMax2; }
            set { _u3MeasuredMax2 = value; }
        }

        public double U3ViolationsLow2
        {
            get { return _u3ViolationsLow2; }
            set { _u3ViolationsLow2 = value; }
        }

        public double U3ViolationsHigh2
        {
            get { return _u3ViolationsHigh2; }
            set { _u3ViolationsHigh2 = value; }
        }

        public double U3DataQuality2
        {
            get { return _u3DataQuality2; }
            set { _u3DataQuality2 = value; }
        }

        public string U3Result2
        {
            get { return _u3Result2; }
            set { _u3Result2 = value; }
        }
        #endregion
    }
}
