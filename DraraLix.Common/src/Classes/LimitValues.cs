/*
 * Holds threshold settings for measured quantities and two lists of per-index limits. Voltage,
 * unbalance, frequency, THD and flicker each get four levels, from very low to very high, held as
 * plain floats that start at zero. The constructor fills only the harmonic and interharmonic
 * lists. Every value is then read and replaced through public properties, with no checks between
 * them.
 */
using System.Collections.Generic;

namespace DraraLix.Common.Classes
{
    public class LimitValues
    {
        /// <summary>
        /// The constructor never assigns these four fields, or the other sixteen threshold floats.
        /// They stay 0 until a caller sets them.
        /// </summary>
        private float voltageVeryHigh;
        private float voltageHigh;
        private float voltageLow;
        private float voltageVeryLow;

        private float unbalanceVeryHigh;
        private float unbalanceHigh;
        private float unbalanceLow;
        private float unbalanceVeryLow;

        private float frequencyVeryHigh;
        private float frequencyHigh;
        private float frequencyLow;
        private float frequencyVeryLow;

        private float thdVeryHigh;
        private float thdHigh;
        private float thdLow;
        private float thdVeryLow;

        private float flickerVeryHigh;
        private float flickerHigh;
        private float flickerLow;
        private float flickerVeryLow;

        /// <summary>
        /// These fields are assigned their starting lists in the constructor, so they are non-null
        /// after construction unless a setter later stores null.
        /// </summary>
        private List<float> harmonic;
        private List<float> interharmonic;

        public LimitValues()
        {
            // Holds 26 entries, with index 0 set to 0.00. Reading Harmonic[26] or higher throws
            // ArgumentOutOfRangeException unless the list is grown.
            List<float> harmonicLimits = new List<float>
            {
                0.00f,
                1.50f,
                2.00f,
                5.00f,
                1.00f,
                6.00f,
                0.50f,
                5.00f,
                0.50f,
                1.50f,
                0.50f,
                3.50f,
                0.50f,
                3.00f,
                0.50f,
                0.50f,
                0.50f,
                2.00f,
                0.50f,
                0.50f,
                0.50f,
                0.50f,
                0.50f,
                1.50f,
                0.50f,
                1.50f
            };

            // Holds the same 26 values as the harmonic list, but as a separate List instance.
            // Editing one list through its property leaves the other unchanged.
            List<float> interharmonicLimits = new List<float>
            {
                0.00f,
                1.50f,
                2.00f,
                5.00f,
                1.00f,
                6.00f,
                0.50f,
                5.00f,
                0.50f,
                1.50f,
                0.50f,
                3.50f,
                0.50f,
                3.00f,
                0.50f,
                0.50f,
                0.50f,
                2.00f,
                0.50f,
                0.50f,
                0.50f,
                0.50f,
                0.50f,
                1.50f,
                0.50f,
                1.50f
            };

            // Each new LimitValues gets its own pair of lists, so changing one instance's lists
            // never affects another instance.
            this.harmonic = harmonicLimits;
            this.interharmonic = interharmonicLimits;
        }

        /// <summary>
        /// The setters store any float as given. Nothing enforces VeryLow &lt;= Low &lt;= High
        /// &lt;= VeryHigh, so a caller that compares against these levels must not assume that
        /// order.
        /// </summary>
        public float VoltageVeryHigh { get => voltageVeryHigh; set => voltageVeryHigh = value; }
        public float VoltageHigh { get => voltageHigh; set => voltageHigh = value; }
        public float VoltageLow { get => voltageLow; set => voltageLow = value; }
        public float VoltageVeryLow { get => voltageVeryLow; set => voltageVeryLow = value; }
        public float UnbalanceVeryHigh { get => unbalanceVeryHigh; set => unbalanceVeryHigh = value; }
        public float UnbalanceHigh { get => unbalanceHigh; set => unbalanceHigh = value; }
        public float UnbalanceLow { get => unbalanceLow; set => unbalanceLow = value; }
        public float UnbalanceVeryLow { get => unbalanceVeryLow; set => unbalanceVeryLow = value; }
        public float FrequencyVeryHigh { get => frequencyVeryHigh; set => frequencyVeryHigh = value; }
        public float FrequencyHigh { get => frequencyHigh; set => frequencyHigh = value; }
        public float FrequencyLow { get => frequencyLow; set => frequencyLow = value; }
        public float FrequencyVeryLow { get => frequencyVeryLow; set => frequencyVeryLow = value; }
        public float ThdVeryHigh { get => thdVeryHigh; set => thdVeryHigh = value; }
        public float ThdHigh { get => thdHigh; set => thdHigh = value; }
        public float ThdLow { get => thdLow; set => thdLow = value; }
        public float ThdVeryLow { get => thdVeryLow; set => thdVeryLow = value; }
        /// <summary>
        /// The setter keeps the caller's list reference rather than copying it, so later edits to
        /// that list show through this property.
        /// </summary>
        public List<float> Harmonic { get => harmonic; set => harmonic = value; }
        public List<float> Interharmonic { get => interharmonic; set => interharmonic = value; }
        public float FlickerVeryHigh { get => flickerVeryHigh; set => flickerVeryHigh = value; }
        public float FlickerHigh { get => flickerHigh; set => flickerHigh = value; }
        public float FlickerLow { get => flickerLow; set => flickerLow = value; }
        public float FlickerVeryLow { get => flickerVeryLow; set => flickerVeryLow = value; }
    }
}
