using App.Markers;
using System;

namespace DraraLix.Common.Classes
{
    /// <summary>
    /// One harmonic's statistics: minimum, mean and maximum, plus a free-text result. Nothing here
    /// enforces Min ≤ Mean ≤ Max.
    /// </summary>
    public class Harmonic
    {
        private double min;

        private double mean;

        private double max;

        /// <summary>
        /// Result starts as null until it is set.
        /// </summary>
        private string result;

        public Harmonic()
        {
        }

        /// <summary>
        /// As in the other properties, a failure is logged with this object and then rethrown with
        /// its original stack.
        /// </summary>
        public double Min
        {
            get
            {
                try
                {
                    return this.min;
                }
                catch (Exception e)
                {
                    ExceptionLogger.Log(e, this);
                    throw;
                }
            }
            // Any double is stored as given, including NaN and infinities.
            set
            {
                try
                {
                    this.min = value;
                }
                catch (Exception e)
                {
                    ExceptionLogger.Log(e, this, value);
                    throw;
                }
            }
        }

        public double Mean
        {
            get
            {
                try
                {
                    return this.mean;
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
                    this.mean = value;
                }
                catch (Exception e)
                {
                    ExceptionLogger.Log(e, this, value);
                    throw;
                }
            }
        }

        public double Max
        {
            get
            {
                try
                {
                    return this.max;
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
                    this.max = value;
                }
                catch (Exception e)
                {
                    ExceptionLogger.Log(e, this, value);
                    throw;
                }
            }
        }

        public string Result
        {
            get
            {
                try
                {
                    return this.result;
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
                    this.result = value;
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
