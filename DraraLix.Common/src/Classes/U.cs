/*
 * Models one channel's power-quality reading as a data quality value, a reduction share and two
 * sets of harmonic entries. The constructors build the whole tree at once: a reading creates its
 * odd and even sets, and the odd set creates an entry for every odd order from 1 to 49. Because of
 * this, the odd entries of a freshly built reading are never null. Every slot still has a public
 * setter, so any part can later be replaced, including with null.
 */
using DraraLix.Common.Classes;

namespace DraraLix.Common.Classes
{
    public class PowerQualityReading
    {
        public PowerQualityReading()
        {
            // The odd set is assigned under the name OddHarminics, and callers must use that name
            // to reach it.
            OddHarminics = new OddHarmonics();
            EvenHarmonics = new EvenHarmonics();
        }

        public double DataQuality { get; set; }

        /// <summary>
        /// The share by which the phase's scale setting sits below 100; the orders' limits are
        /// checked against 1 minus it.
        /// </summary>
        public float Reduction { get; set; }
        public OddHarmonics OddHarminics { get; set; }
        public EvenHarmonics EvenHarmonics { get; set; }
    }

    /// <summary>
    /// Holds 25 entries, one for each odd order from 1 to 49. Order n is stored at Harmonic{n}, so
    /// the fundamental is Harmonic1 and no even order appears here.
    /// </summary>
    public class OddHarmonics
    {
        public OddHarmonics()
        {
            // Each order gets its own instance, because sharing one object would make a write to
            // any order show up in all of them.
            Harmonic1 = new Harmonic();
            Harmonic3 = new Harmonic();
            Harmonic5 = new Harmonic();
            Harmonic7 = new Harmonic();
            Harmonic9 = new Harmonic();
            Harmonic11 = new Harmonic();
            Harmonic13 = new Harmonic();
            Harmonic15 = new Harmonic();
            Harmonic17 = new Harmonic();
            Harmonic19 = new Harmonic();
            Harmonic21 = new Harmonic();
            Harmonic23 = new Harmonic();
            Harmonic25 = new Harmonic();
            Harmonic27 = new Harmonic();
            Harmonic29 = new Harmonic();
            Harmonic31 = new Harmonic();
            Harmonic33 = new Harmonic();
            Harmonic35 = new Harmonic();
            Harmonic37 = new Harmonic();
            Harmonic39 = new Harmonic();
            Harmonic41 = new Harmonic();
            Harmonic43 = new Harmonic();
            Harmonic45 = new Harmonic();
            Harmonic47 = new Harmonic();
            Harmonic49 = new Harmonic();
        }

        public Harmonic Harmonic1 { get; set; }
        public Harmonic Harmonic3 { get; set; }
        public Harmonic Harmonic5 { get; set; }
        public Harmonic Harmonic7 { get; set; }
        public Harmonic Harmonic9 { get; set; }
        public Harmonic Harmonic11 { get; set; }
        public Harmonic Harmonic13 { get; set; }
        public Harmonic Harmonic15 { get; set; }
        public Harmonic Harmonic17 { get; set; }
        public Harmonic Harmonic19 { get; set; }
        public Harmonic Harmonic21 { get; set; }
        public Harmonic Harmonic23 { get; set; }
        public Harmonic Harmonic25 { get; set; }
        public Harmonic Harmonic27 { get; set; }
        public Harmonic Harmonic29 { get; set; }
        public Harmonic Harmonic31 { get; set; }
        public Harmonic Harmonic33 { get; set; }
        public Harmonic Harmonic35 { get; set; }
        public Harmonic Harmonic37 { get; set; }
        public Harmonic Harmonic39 { get; set; }
        public Harmonic Harmonic41 { get; set; }
        public Harmonic Harmonic43 { get; set; }
        public Harmonic Harmonic45 { get; set; }
        public Harmonic Harmonic47 { get; set; }
        public Harmonic Harmonic49 { get; set; }
    }
}
