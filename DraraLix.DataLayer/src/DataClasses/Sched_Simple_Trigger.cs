/*
 * Maps a row of Sched_Simple_Triggers, identified by the three-part composite key Sched_Name,
 * Trigger_Name and Trigger_Group, at Column orders 0, 1 and 2. The other columns are a repeat
 * count, a repeat interval and a count of times triggered, all stored exactly as set. Every
 * property reads or writes a private field inside a try/catch. The catch passes any exception, and
 * for setters the new value, to Support.ModelHelpers.ExceptionLogger.LogException before
 * rethrowing it.
 */
namespace DraraLix.DataLayer.DataClasses
{
    using System;
    [System.ComponentModel.DataAnnotations.Schema.Table("Sched_Simple_Triggers")]
    public class Sched_Simple_Trigger
    {
        #region Public Constructors



        /// <summary>
        /// Parameterless constructor: the three key strings start null, and the counters and
        /// interval start at 0.
        /// </summary>
        public Sched_Simple_Trigger()
        {
        }



        #endregion


        #region Private Fields



        private string _SCHED_NAME;

        private string _TRIGGER_NAME;

        private string _TRIGGER_GROUP;

        /// <summary>
        /// Repeat_Count and Times_Triggered are 32-bit ints, while Repeat_Interval is a 64-bit
        /// long. Assigning a long count to the int properties needs an explicit cast, which
        /// silently truncates in an unchecked context.
        /// </summary>
        private int _REPEAT_COUNT;

        private long _REPEAT_INTERVAL;

        private int _TIMES_TRIGGERED;



        #endregion


        #region Public Properties



        [System.ComponentModel.DataAnnotations.Schema.Column(Order = 0)]
        [System.ComponentModel.DataAnnotations.Key()]
        [System.ComponentModel.DataAnnotations.StringLength(100)]
        public string Sched_Name
        {
            get
            {
                try
                {
                    return _SCHED_NAME;
                }
                catch (System.Exception exc)
                {
                    Support.ModelHelpers.ExceptionLogger.LogException(exc, this);
                    throw;
                }
            }

            set
            {
                try
                {
                    this._SCHED_NAME = value;
                }
                catch (System.Exception exc)
                {
                    Support.ModelHelpers.ExceptionLogger.LogException(exc, this, value);
                    throw;
                }
            }
        }


        /// <summary>
        /// Trigger_Name and Trigger_Group are key parts here, unlike on Sched_Fired_Trigger where
        /// the same names are plain columns. So each trigger name and group pair appears at most
        /// once per Sched_Name in this table.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Schema.Column(Order = 1)]
        [System.ComponentModel.DataAnnotations.Key()]
        [System.ComponentModel.DataAnnotations.StringLength(150)]
        public string Trigger_Name
        {
            get
            {
                try
                {
                    return _TRIGGER_NAME;
                }
                catch (System.Exception exc)
                {
                    Support.ModelHelpers.ExceptionLogger.LogException(exc, this);
                    throw;
                }
            }

            set
            {
                try
                {
                    this._TRIGGER_NAME = value;
                }
                catch (System.Exception exc)
                {
                    Support.ModelHelpers.ExceptionLogger.LogException(exc, this, value);
                    throw;
                }
            }
        }


        [System.ComponentModel.DataAnnotations.Schema.Column(Order = 2)]
        [System.ComponentModel.DataAnnotations.Key()]
        [System.ComponentModel.DataAnnotations.StringLength(150)]
        public string Trigger_Group
        {
            get
            {
                try
                {
                    return _TRIGGER_GROUP;
                }
                catch (System.Exception exc)
                {
                    Support.ModelHelpers.ExceptionLogger.LogException(exc, this);
                    throw;
                }
            }

            set
            {
                try
                {
                    this._TRIGGER_GROUP = value;
                }
                catch (System.Exception exc)
                {
                    Support.ModelHelpers.ExceptionLogger.LogException(exc, this, value);
                    throw;
                }
            }
        }


        /// <summary>
        /// No range check: negative values are stored as given. Nothing ties Repeat_Count to
        /// Times_Triggered, so Times_Triggered can exceed it.
        /// </summary>
        public int Repeat_Count
        {
            get
            {
                try
                {
                    return _REPEAT_COUNT;
                }
                catch (System.Exception exc)
                {
                    Support.ModelHelpers.ExceptionLogger.LogException(exc, this);
                    throw;
                }
            }

            set
            {
                try
                {
                    this._REPEAT_COUNT = value;
                }
                catch (System.Exception exc)
                {
                    Support.ModelHelpers.ExceptionLogger.LogException(exc, this, value);
                    throw;
                }
            }
        }


        /// <summary>
        /// Raw long with no unit applied here; zero and negative intervals are accepted.
        /// </summary>
        public long Repeat_Interval
        {
            get
            {
                try
                {
                    return _REPEAT_INTERVAL;
                }
                catch (System.Exception exc)
                {
                    Support.ModelHelpers.ExceptionLogger.LogException(exc, this);
                    throw;
                }
            }

            set
            {
                try
                {
                    this._REPEAT_INTERVAL = value;
                }
                catch (System.Exception exc)
                {
                    Support.ModelHelpers.ExceptionLogger.LogException(exc, this, value);
                    throw;
                }
            }
        }


        /// <summary>
        /// This class never increments Times_Triggered itself; the value changes only through this
        /// setter. Repeated increments past int.MaxValue would wrap in an unchecked context.
        /// </summary>
        public int Times_Triggered
        {
            get
            {
                try
                {
                    return _TIMES_TRIGGERED;
                }
                catch (System.Exception exc)
                {
                    Support.ModelHelpers.ExceptionLogger.LogException(exc, this);
                    throw;
                }
            }

            set
            {
                // As in every setter, a failure is logged with the attempted value and then
                // rethrown by a bare throw, which keeps the stack trace.
                try
                {
                    this._TIMES_TRIGGERED = value;
                }
                catch (System.Exception exc)
                {
                    Support.ModelHelpers.ExceptionLogger.LogException(exc, this, value);
                    throw;
                }
            }
        }



        #endregion
    }
}
