/*
 * Keeps one Harmonic object for each even harmonic order from 2 through 50 and exposes each
 * through a read/write property named after its order. The constructor fills every slot with a
 * new, independent Harmonic, so a freshly built instance returns non-null entries whose Min, Mean
 * and Max read 0 and whose Result is null. Each property reads or writes its private field
 * directly inside a try block. A caught exception is handed to ExceptionLogger.Log with this
 * object, plus the value on writes, and then rethrown. There is no indexer or collection, so code
 * working across orders must name each of the 25 properties in turn, and no call order is needed
 * beyond construction.
 */
using App.Markers;
using System;

namespace DraraLix.Common.Classes
{
    /// <summary>
    /// Holds one Harmonic per even order from 2 to 50, so 25 entries. The default constructor
    /// passes each helper a freshly made Harmonic, and no instance is shared between orders.
    /// </summary>
    public class EvenHarmonics
    {
        /// <summary>
        /// Field for order 2. The constructor and this order's property setter write it, and only
        /// that property's getter reads it, so the property is the one way outside code reaches it.
        /// </summary>
        private Harmonic harmonic2;

        /// <summary>
        /// Field, constructor assignment and property are linked by name alone: the number in
        /// harmonic4 is the order and nothing else ties them together, so an added order needs all
        /// three pieces written by hand.
        /// </summary>
        private Harmonic harmonic4;

        private Harmonic harmonic6;

        private Harmonic harmonic8;

        private Harmonic harmonic10;

        private Harmonic harmonic12;

        private Harmonic harmonic14;

        private Harmonic harmonic16;

        private Harmonic harmonic18;

        /// <summary>
        /// Order 20 is the tenth entry, because an order n sits at position n / 2, so 20 / 2 = 10.
        /// </summary>
        private Harmonic harmonic20;

        private Harmonic harmonic22;

        private Harmonic harmonic24;

        private Harmonic harmonic26;

        private Harmonic harmonic28;

        private Harmonic harmonic30;

        private Harmonic harmonic32;

        private Harmonic harmonic34;

        private Harmonic harmonic36;

        private Harmonic harmonic38;

        private Harmonic harmonic40;

        private Harmonic harmonic42;

        private Harmonic harmonic44;

        private Harmonic harmonic46;

        private Harmonic harmonic48;

        /// <summary>
        /// Highest order stored. Order 51 and every odd order have no field here, and no lookup
        /// exists that would report a missing order.
        /// </summary>
        private Harmonic harmonic50;

        /// <summary>
        /// Twenty-five calls, one per even order, and each gets its own new Harmonic. Reusing one
        /// instance here would let a write to one order's Min, Mean or Max show up under another
        /// order.
        /// </summary>
        public EvenHarmonics()
        {
            // The assignments run from the lowest order to the highest, but none depends on
            // another, so their sequence does not matter. The Harmonic constructor has an empty
            // body, so each new entry starts with Min, Mean and Max at 0 and Result null.
            this.harmonic2 = new Harmonic();
            this.harmonic4 = new Harmonic();
            this.harmonic6 = new Harmonic();
            this.harmonic8 = new Harmonic();
            this.harmonic10 = new Harmonic();
            this.harmonic12 = new Harmonic();
            this.harmonic14 = new Harmonic();
            this.harmonic16 = new Harmonic();
            this.harmonic18 = new Harmonic();
            this.harmonic20 = new Harmonic();
            this.harmonic22 = new Harmonic();
            this.harmonic24 = new Harmonic();
            this.harmonic26 = new Harmonic();
            this.harmonic28 = new Harmonic();
            this.harmonic30 = new Harmonic();
            this.harmonic32 = new Harmonic();
            this.harmonic34 = new Harmonic();
            this.harmonic36 = new Harmonic();
            this.harmonic38 = new Harmonic();
            this.harmonic40 = new Harmonic();
            this.harmonic42 = new Harmonic();
            this.harmonic44 = new Harmonic();
            this.harmonic46 = new Harmonic();
            this.harmonic48 = new Harmonic();
            // After this last assignment no field is null. A field can become null again only
            // through its setter.
            this.harmonic50 = new Harmonic();
        }

        /// <summary>
        /// All 25 properties share one pattern. A failure in the getter or setter is passed to
        /// ExceptionLogger together with this object, and the setter also passes the rejected
        /// value. The exception is then rethrown unchanged, so callers still see it.
        /// </summary>
        public Harmonic Harmonic2
        {
            // Returns the stored reference, not a copy. Writing through it, as in h.Harmonic2.Mean
            // = 3.5, changes the entry held here, and a later h.Harmonic2.Mean reads 3.5.
            get
            {
                // The try block holds only the field read. Work on the Harmonic's own members,
                // such as setting Min, happens after the getter has returned, so this catch never
                // sees it.
                try
                {
                    return this.harmonic2;
                }
                catch (Exception e)
                {
                    ExceptionLogger.Log(e, this);
                    // A bare throw keeps the original stack trace; writing "throw e" would reset
                    // it to this line.
                    throw;
                }
            }
            // Null is accepted without a check. Code that reads this order afterwards must handle
            // a missing Harmonic.
            set
            {
                // The setter swaps the whole reference. Code that kept the previous Harmonic still
                // holds that old object, and its later changes no longer affect what Harmonic2
                // returns.
                try
                {
                    this.harmonic2 = value;
                }
                catch (Exception e)
                {
                    ExceptionLogger.Log(e, this, value);
                    // The rethrow means a failed assignment is never silently swallowed after
                    // logging.
                    throw;
                }
            }
        }

        /// <summary>
        /// Same get and set shape as Harmonic2: a direct field access inside a try, with log then
        /// rethrow on failure.
        /// </summary>
        public Harmonic Harmonic4
        {
            get
            {
                try
                {
                    return this.harmonic4;
                }
                catch (Exception e)
                {
                    // The log call runs before the rethrow, so whatever ExceptionLogger.Log
                    // records is done before the exception leaves the property.
                    ExceptionLogger.Log(e, this);
                    throw;
                }
            }
            set
            {
                try
                {
                    this.harmonic4 = value;
                }
                catch (Exception e)
                {
                    // If ExceptionLogger.Log itself throws, that exception leaves the setter
                    // instead, and the rethrow of the first exception is never reached.
                    ExceptionLogger.Log(e, this, value);
                    throw;
                }
            }
        }

        /// <summary>
        /// Two properties can end up sharing one object. After h.Harmonic6 = h.Harmonic8, setting
        /// h.Harmonic6.Max = 2 also makes h.Harmonic8.Max read 2, because both fields point to the
        /// same Harmonic.
        /// </summary>
        public Harmonic Harmonic6
        {
            get
            {
                try
                {
                    return this.harmonic6;
                }
                catch (Exception e)
                {
                    ExceptionLogger.Log(e, this);
                    throw;
                }
            }
            set
            {
                try
                {
                    this.harmonic6 = value;
                }
                catch (Exception e)
                {
                    ExceptionLogger.Log(e, this, value);
                    throw;
                }
            }
        }

        /// <summary>
        /// Sharing can also cross containers. After b.Harmonic8 = a.Harmonic8, both EvenHarmonics
        /// objects hold one Harmonic, so a Mean set through either is read back through both.
        /// </summary>
        public Harmonic Harmonic8
        {
            get
            {
                try
                {
                    return this.harmonic8;
                }
                catch (Exception e)
                {
                    ExceptionLogger.Log(e, this);
                    throw;
                }
            }
            // To give an order fresh values instead of changing the current ones, assign a new
            // Harmonic here. The object it replaces is left unchanged.
            set
            {
                try
                {
                    this.harmonic8 = value;
                }
                catch (Exception e)
                {
                    ExceptionLogger.Log(e, this, value);
                    throw;
                }
            }
        }

        /// <summary>
        /// Order 10 is entry 5 (10 / 2). On a new instance, reading it returns a Harmonic whose Min
        /// is 0, not null, because the constructor already filled the field.
        /// </summary>
        public Harmonic Harmonic10
        {
            get
            {
                try
                {
                    return this.harmonic10;
                }
                catch (Exception e)
                {
                    ExceptionLogger.Log(e, this);
                    throw;
                }
            }
            // After null is stored here, a later h.Harmonic10.Min throws a NullReferenceException
            // in the calling code. That happens outside this property's try block, so this
            // property does not pass that failure to ExceptionLogger.
            set
            {
                try
                {
                    this.harmonic10 = value;
                }
                catch (Exception e)
                {
                    ExceptionLogger.Log(e, this, value);
                    throw;
                }
            }
        }

        /// <summary>
        /// The getter reads the same field its setter writes, with nothing cached in between, so a
        /// value that is set shows on the next get.
        /// </summary>
        public Harmonic Harmonic12
        {
            get
            {
                try
                {
                    return this.harmonic12;
                }
                catch (Exception e)
                {
                    ExceptionLogger.Log(e, this);
                    throw;
                }
            }
            set
            {
                try
                {
                    this.harmonic12 = value;
                }
                catch (Exception e)
                {
                    ExceptionLogger.Log(e, this, value);
                    throw;
                }
            }
        }

        public Harmonic Harmonic14
        {
            get
            {
                try
                {
                    return this.harmonic14;
                }
                catch (Exception e)
                {
                    ExceptionLogger.Log(e, this);
                    throw;
                }
            }
            set
            {
                try
                {
                    this.harmonic14 = value;
                }
                catch (Exception e)
                {
                    ExceptionLogger.Log(e, this, value);
                    throw;
                }
            }
        }

        /// <summary>
        /// Two reads in a row return the same object, so h.Harmonic16 == h.Harmonic16 holds by
        /// reference unless a set happens between the two reads.
        /// </summary>
        public Harmonic Harmonic16
        {
            get
            {
                try
                {
                    return this.harmonic16;
                }
                catch (Exception e)
                {
                    ExceptionLogger.Log(e, this);
                    throw;
                }
            }
            set
            {
                try
                {
                    this.harmonic16 = value;
                }
                catch (Exception e)
                {
                    ExceptionLogger.Log(e, this, value);
                    throw;
                }
            }
        }

        /// <summary>
        /// Like every setter here, this one does not compare the new value with the current field.
        /// Assigning the object already stored is allowed and leaves the entry as it was.
        /// </summary>
        public Harmonic Harmonic18
        {
            get
            {
                try
                {
                    return this.harmonic18;
                }
                catch (Exception e)
                {
                    ExceptionLogger.Log(e, this);
                    throw;
                }
            }
            set
            {
                try
                {
                    this.harmonic18 = value;
                }
                catch (Exception e)
                {
                    ExceptionLogger.Log(e, this, value);
                    throw;
                }
            }
        }

        /// <summary>
        /// Tenth of the 25 properties. Nothing here enumerates them, so code that visits orders in
        /// sequence must reach this one after Harmonic18 and before Harmonic22 by naming each.
        /// </summary>
        public Harmonic Harmonic20
        {
            get
            {
                try
                {
                    return this.harmonic20;
                }
                catch (Exception e)
                {
                    ExceptionLogger.Log(e, this);
                    throw;
                }
            }
            set
            {
                try
                {
                    this.harmonic20 = value;
                }
                catch (Exception e)
                {
                    ExceptionLogger.Log(e, this, value);
                    throw;
                }
            }
        }

        /// <summary>
        /// Because each catch rethrows, a caller of either accessor sees the same exception the
        /// access raised, only after the log call has returned.
        /// </summary>
        public Harmonic Harmonic22
        {
            get
            {
                try
                {
                    return this.harmonic22;
                }
                catch (Exception e)
                {
                    ExceptionLogger.Log(e, this);
                    throw;
                }
            }
            set
            {
                try
                {
                    this.harmonic22 = value;
                }
                catch (Exception e)
                {
                    ExceptionLogger.Log(e, this, value);
                    throw;
                }
            }
        }

        public Harmonic Harmonic24
        {
            get
            {
                try
                {
                    return this.harmonic24;
                }
                catch (Exception e)
                {
                    ExceptionLogger.Log(e, this);
                    throw;
                }
            }
            set
            {
                try
                {
                    this.harmonic24 = value;
                }
                catch (Exception e)
                {
                    ExceptionLogger.Log(e, this, value);
                    throw;
                }
            }
        }

        /// <summary>
        /// Middle entry of the set: 26 / 2 = 13, and the count of 25 leaves twelve properties on
        /// each side.
        /// </summary>
        public Harmonic Harmonic26
        {
            get
            {
                try
                {
                    return this.harmonic26;
                }
                catch (Exception e)
                {
                    ExceptionLogger.Log(e, this);
                    throw;
                }
            }
            set
            {
                try
                {
                    this.harmonic26 = value;
                }
                catch (Exception e)
                {
                    ExceptionLogger.Log(e, this, value);
                    throw;
                }
            }
        }

        public Harmonic Harmonic28
        {
            get
            {
                try
                {
                    return this.harmonic28;
                }
                catch (Exception e)
                {
                    ExceptionLogger.Log(e, this);
                    throw;
                }
            }
            set
            {
                try
                {
                    this.harmonic28 = value;
                }
                catch (Exception e)
                {
                    ExceptionLogger.Log(e, this, value);
                    throw;
                }
            }
        }

        /// <summary>
        /// Entry 15 (30 / 2). Its Harmonic is separate from those of its neighbours Harmonic28 and
        /// Harmonic32 unless a setter has made them share one.
        /// </summary>
        public Harmonic Harmonic30
        {
            get
            {
                try
                {
                    return this.harmonic30;
                }
                catch (Exception e)
                {
                    ExceptionLogger.Log(e, this);
                    throw;
                }
            }
            set
            {
                try
                {
                    this.harmonic30 = value;
                }
                catch (Exception e)
                {
                    ExceptionLogger.Log(e, this, value);
                    throw;
                }
            }
        }

        public Harmonic Harmonic32
        {
            get
            {
                try
                {
                    return this.harmonic32;
                }
                catch (Exception e)
                {
                    ExceptionLogger.Log(e, this);
                    throw;
                }
            }
            set
            {
                try
                {
                    this.harmonic32 = value;
                }
                catch (Exception e)
                {
                    ExceptionLogger.Log(e, this, value);
                    throw;
                }
            }
        }

        public Harmonic Harmonic34
        {
            get
            {
                try
                {
                    return this.harmonic34;
                }
                catch (Exception e)
                {
                    ExceptionLogger.Log(e, this);
                    throw;
                }
            }
            set
            {
                try
                {
                    this.harmonic34 = value;
                }
                catch (Exception e)
                {
                    ExceptionLogger.Log(e, this, value);
                    throw;
                }
            }
        }

        public Harmonic Harmonic36
        {
            get
            {
                try
                {
                    return this.harmonic36;
                }
                catch (Exception e)
                {
                    ExceptionLogger.Log(e, this);
                    throw;
                }
            }
            set
            {
                try
                {
                    this.harmonic36 = value;
                }
                catch (Exception e)
                {
                    ExceptionLogger.Log(e, this, value);
                    throw;
                }
            }
        }

        public Harmonic Harmonic38
        {
            get
            {
                try
                {
                    return this.harmonic38;
                }
                catch (Exception e)
                {
                    ExceptionLogger.Log(e, this);
                    throw;
                }
            }
            set
            {
                try
                {
                    this.harmonic38 = value;
                }
                catch (Exception e)
                {
                    ExceptionLogger.Log(e, this, value);
                    throw;
                }
            }
        }

        /// <summary>
        /// Entry 20 (40 / 2), so five properties follow this one: orders 42, 44, 46, 48 and 50.
        /// </summary>
        public Harmonic Harmonic40
        {
            get
            {
                try
                {
                    return this.harmonic40;
                }
                catch (Exception e)
                {
                    ExceptionLogger.Log(e, this);
                    throw;
                }
            }
            set
            {
                try
                {
                    this.harmonic40 = value;
                }
                catch (Exception e)
                {
                    ExceptionLogger.Log(e, this, value);
                    throw;
                }
            }
        }

        /// <summary>
        /// Orders above 40 follow exactly the same pattern as the rest. No property treats higher
        /// orders differently.
        /// </summary>
        public Harmonic Harmonic42
        {
            get
            {
                try
                {
                    return this.harmonic42;
                }
                catch (Exception e)
                {
                    ExceptionLogger.Log(e, this);
                    throw;
                }
            }
            set
            {
                try
                {
                    this.harmonic42 = value;
                }
                catch (Exception e)
                {
                    ExceptionLogger.Log(e, this, value);
                    throw;
                }
            }
        }

        public Harmonic Harmonic44
        {
            get
            {
                try
                {
                    return this.harmonic44;
                }
                catch (Exception e)
                {
                    ExceptionLogger.Log(e, this);
                    throw;
                }
            }
            set
            {
                try
                {
                    this.harmonic44 = value;
                }
                catch (Exception e)
                {
                    ExceptionLogger.Log(e, this, value);
                    throw;
                }
            }
        }

        public Harmonic Harmonic46
        {
            get
            {
                try
                {
                    return this.harmonic46;
                }
                catch (Exception e)
                {
                    ExceptionLogger.Log(e, this);
                    throw;
                }
            }
            set
            {
                try
                {
                    this.harmonic46 = value;
                }
                catch (Exception e)
                {
                    ExceptionLogger.Log(e, this, value);
                    throw;
                }
            }
        }

        /// <summary>
        /// Second to last entry, 24 of 25 (48 / 2).
        /// </summary>
        public Harmonic Harmonic48
        {
            get
            {
                try
                {
                    return this.harmonic48;
                }
                catch (Exception e)
                {
                    ExceptionLogger.Log(e, this);
                    throw;
                }
            }
            set
            {
                try
                {
                    this.harmonic48 = value;
                }
                catch (Exception e)
                {
                    ExceptionLogger.Log(e, this, value);
                    throw;
                }
            }
        }

        /// <summary>
        /// Order 50 is the last one held, so there are 25 even orders in total (2, 4, ... 50).
        /// </summary>
        public Harmonic Harmonic50
        {
            // Returns the constructor's Harmonic until a setter replaces it. There is no reset
            // method, so restoring fresh values means assigning a new Harmonic through the setter.
            get
            {
                try
                {
                    return this.harmonic50;
                }
                catch (Exception e)
                {
                    ExceptionLogger.Log(e, this);
                    throw;
                }
            }
            // Storing a reference here does not touch the other 24 fields. Each order is replaced
            // on its own.
            set
            {
                try
                {
                    this.harmonic50 = value;
                }
                catch (Exception e)
                {
                    ExceptionLogger.Log(e, this, value);
                    throw;
                }
            }
        }
    }
}
