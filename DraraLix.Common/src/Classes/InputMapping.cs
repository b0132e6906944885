using System.Linq;
using App.Markers;
using System;

namespace DraraLix.Common.Classes
{
    /// <summary>
    /// One measured value paired with the time it belongs to.
    /// </summary>
    public class TimestampValuePair
    {
        private DateTime timestamp;

        private double value;

        /// <summary>
        /// The parameterless constructor leaves Timestamp at DateTime.MinValue and Value at 0.
        /// </summary>
        public TimestampValuePair()
        {
        }

        /// <summary>
        /// Each argument is handed to its own helper together with this object.
        /// </summary>
        public TimestampValuePair(System.DateTime timestamp, double value)
        {
            this.timestamp = timestamp;
            this.value = value;
        }

        public DateTime Timestamp
        {
            get
            {
                try
                {
                    return this.timestamp;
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
                    // The DateTime is stored as given, with its Kind unchanged and no conversion
                    // to UTC.
                    this.timestamp = value;
                }
                catch (Exception e)
                {
                    ExceptionLogger.Log(e, this, value);
                    throw;
                }
            }
        }

        public double Value
        {
            get
            {
                try
                {
                    return this.value;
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
                    this.value = value;
                }
                catch (Exception e)
                {
                    ExceptionLogger.Log(e, this, value);
                    throw;
                }
            }
        }
    }

    /// <summary>
    /// A single time point carrying three separate measurements.
    /// </summary>
    public class TimestampWithThreeValues
    {
        private DateTime timestamp;

        private double value1;

        private double value2;

        private double value3;

        public TimestampWithThreeValues()
        {

        }

        /// <summary>
        /// Each of the four arguments is passed to its own helper, in parameter order.
        /// </summary>
        public TimestampWithThreeValues(System.DateTime timestamp, double value1, double value2, double value3)
        {
            this.timestamp = timestamp;
            this.value1 = value1;
            this.value2 = value2;
            this.value3 = value3;
        }

        /// <summary>
        /// One measurement of the phase given by index (1 to 3); the other two values stay 0.
        /// </summary>
        public TimestampWithThreeValues(System.DateTime timestamp, double value, int index)
            : this(timestamp, index == 1 ? value : 0d, index == 2 ? value : 0d, index == 3 ? value : 0d)
        {
        }

        public DateTime Timestamp
        {
            get
            {
                try
                {
                    return this.timestamp;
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
                    this.timestamp = value;
                }
                catch (Exception e)
                {
                    ExceptionLogger.Log(e, this, value);
                    throw;
                }
            }
        }

        public double Value1
        {
            get
            {
                try
                {
                    return this.value1;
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
                    this.value1 = value;
                }
                catch (Exception e)
                {
                    ExceptionLogger.Log(e, this, value);
                    throw;
                }
            }
        }

        public double Value2
        {
            get
            {
                try
                {
                    return this.value2;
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
                    this.value2 = value;
                }
                catch (Exception e)
                {
                    ExceptionLogger.Log(e, this, value);
                    throw;
                }
            }
        }

        public double Value3
        {
            get
            {
                try
                {
                    return this.value3;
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
                    this.value3 = value;
                }
                catch (Exception e)
                {
                    ExceptionLogger.Log(e, this, value);
                    throw;
                }
            }
        }
    }

    /// <summary>
    /// Like TimestampWithThreeValues, but keyed by a double instead of a time. Keys are compared as
    /// doubles, so two values that differ only by rounding count as different keys.
    /// </summary>
    public class KeyWithThreeValues
    {
        private double key;

        private double value1;

        private double value2;

        private double value3;

        public KeyWithThreeValues()
        {
        }

        /// <summary>
        /// Each of the four arguments is passed to its own helper, in parameter order.
        /// </summary>
        public KeyWithThreeValues(double key, double value1, double value2, double value3)
        {
            this.key = key;
            this.value1 = value1;
            this.value2 = value2;
            this.value3 = value3;
        }

        /// <summary>
        /// The sum of the values found for the key, as the value of the phase given by index (1 to
        /// 3); the other two values stay 0.
        /// </summary>
        public KeyWithThreeValues(double key, System.Collections.Generic.List<double> values, int index)
            : this(key, index == 1 ? values.Sum() : 0d, index == 2 ? values.Sum() : 0d, index == 3 ? values.Sum() : 0d)
        {
        }

        public double Key
        {
            get
            {
                try
                {
                    return this.key;
                }
                catch (Exception e)
                {
                    ExceptionLogger.Log(e, this);
                    throw;
                }
            }
            // Any double is stored as given, including NaN and duplicate keys. This class does no
            // checking.
            set
            {
                try
                {
                    this.key = value;
                }
                catch (Exception e)
                {
                    ExceptionLogger.Log(e, this, value);
                    throw;
                }
            }
        }

        public double Value1
        {
            get
            {
                try
                {
                    return this.value1;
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
                    this.value1 = value;
                }
                catch (Exception e)
                {
                    ExceptionLogger.Log(e, this, value);
                    throw;
                }
            }
        }

        public double Value2
        {
            get
            {
                try
                {
                    return this.value2;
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
                    this.value2 = value;
                }
                catch (Exception e)
                {
                    ExceptionLogger.Log(e, this, value);
                    throw;
                }
            }
        }

        public double Value3
        {
            get
            {
                try
                {
                    return this.value3;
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
                    this.value3 = value;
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
