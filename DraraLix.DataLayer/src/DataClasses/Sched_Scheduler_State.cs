/*
 * Maps a row of the Sched_Scheduler_State table, keyed by Sched_Name (Order 0) and Instance_Name
 * (Order 1), so each instance name has at most one row within a scheduler name. Besides the key,
 * it stores two long values, Last_Checkin_Time and Checkin_Interval, and enforces no relation
 * between them. Each accessor wraps its field access in a try/catch that reports exceptions to
 * Support.ModelHelpers.ExceptionLogger.LogException and rethrows them unchanged.
 */
namespace DraraLix.DataLayer.DataClasses
{
    using System;
    [System.ComponentModel.DataAnnotations.Schema.Table("Sched_Scheduler_State")]
    public class Sched_Scheduler_State
    {
        #region Public Constructors



        /// <summary>
        /// A new instance has null key fields and 0 for both long values.
        /// </summary>
        public Sched_Scheduler_State()
        {
        }



        #endregion


        #region Private Fields



        private string _SCHED_NAME;

        private string _INSTANCE_NAME;

        /// <summary>
        /// Both values are raw longs with no unit conversion here. Anything reading them must use
        /// the same unit as whatever wrote them.
        /// </summary>
        private long _LAST_CHECKIN_TIME;

        private long _CHECKIN_INTERVAL;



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
        /// Second key part, limited to 200 characters. This matches Instance_Name on
        /// Sched_Fired_Trigger, where that column is not part of the key.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Schema.Column(Order = 1)]
        [System.ComponentModel.DataAnnotations.Key()]
        [System.ComponentModel.DataAnnotations.StringLength(200)]
        public string Instance_Name
        {
            get
            {
                try
                {
                    return _INSTANCE_NAME;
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
                    this._INSTANCE_NAME = value;
                }
                catch (System.Exception exc)
                {
                    Support.ModelHelpers.ExceptionLogger.LogException(exc, this, value);
                    throw;
                }
            }
        }


        /// <summary>
        /// The setter stores any value, including a negative number or one smaller than the
        /// previous check-in; nothing here checks that time moves forward.
        /// </summary>
        public long Last_Checkin_Time
        {
            get
            {
                try
                {
                    return _LAST_CHECKIN_TIME;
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
                    this._LAST_CHECKIN_TIME = value;
                }
                catch (System.Exception exc)
                {
                    Support.ModelHelpers.ExceptionLogger.LogException(exc, this, value);
                    throw;
                }
            }
        }


        /// <summary>
        /// Stored as given, zero and negative values included; this class never combines it with
        /// Last_Checkin_Time.
        /// </summary>
        public long Checkin_Interval
        {
            get
            {
                try
                {
                    return _CHECKIN_INTERVAL;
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
                    this._CHECKIN_INTERVAL = value;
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
