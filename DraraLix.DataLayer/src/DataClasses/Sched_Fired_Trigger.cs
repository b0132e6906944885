/*
 * Maps one row of the Sched_Fired_Triggers table to a plain entity whose state lives entirely in
 * private backing fields. Each column is exposed through a property whose getter and setter wrap
 * the field access in a try/catch. The catch hands the exception to
 * Support.ModelHelpers.ExceptionLogger.LogException and then rethrows it with its stack trace
 * intact. A row is identified by the pair Sched_Name and Entry_Id, in the order their Column
 * attributes give; the other properties are ordinary columns. The setters never check the
 * StringLength limits, so lengths are enforced only where data-annotation validation or the
 * database applies them.
 */
namespace DraraLix.DataLayer.DataClasses
{
    using System;
    [System.ComponentModel.DataAnnotations.Schema.Table("Sched_Fired_Triggers")]
    public class Sched_Fired_Trigger
    {
        #region Public Constructors



        /// <summary>
        /// Explicit parameterless constructor. It leaves every string field null and every numeric
        /// or boolean field at 0 or false, so a new instance has no key until Sched_Name and
        /// Entry_Id are assigned. Because it is public, code that creates entities by reflection
        /// can still build instances if other constructors are added.
        /// </summary>
        public Sched_Fired_Trigger()
        {
        }



        #endregion


        #region Private Fields



        /// <summary>
        /// Each backing field is touched only by its matching property, and nothing here links one
        /// field to another. Callers must keep related values, such as trigger and job names,
        /// consistent themselves.
        /// </summary>
        private string _SCHED_NAME;

        private string _ENTRY_ID;

        private string _TRIGGER_NAME;

        private string _TRIGGER_GROUP;

        private string _INSTANCE_NAME;

        /// <summary>
        /// Stored as a raw 64-bit number rather than a DateTime. The code applies no unit or
        /// conversion, so readers must use whatever unit the writer used.
        /// </summary>
        private long _FIRED_TIME;

        private long _SCHED_TIME;

        private int _PRIORITY;

        private string _STATE;

        private string _JOB_NAME;

        private string _JOB_GROUP;

        private bool _IS_NONCONCURRENT;

        private bool _REQUESTS_RECOVERY;



        #endregion


        #region Public Properties



        /// <summary>
        /// First part of the composite key (Column Order 0); together with Entry_Id it must be
        /// unique per row. Changing the Order values changes the key's column order, and with it
        /// the order in which key values must be supplied to key-based lookups.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Schema.Column(Order = 0)]
        [System.ComponentModel.DataAnnotations.Key()]
        [System.ComponentModel.DataAnnotations.StringLength(100)]
        public string Sched_Name
        {
            get
            {
                // Getter pattern used by every property: the read is wrapped so any exception is
                // passed, with this entity, to LogException. A bare throw then rethrows it, which
                // keeps the original stack trace instead of restarting it here.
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
                // Setter pattern: the same wrap-and-rethrow as the getter, but the incoming value
                // is also passed to LogException as a third argument. Nothing here checks for
                // null, empty or the 100-character limit; such values are stored as given.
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
        /// Second key part (Order 1), limited to 95 characters, shorter than the other identifiers
        /// in this class. A row is identified only by Sched_Name plus Entry_Id, so two rows may
        /// share a trigger or job name as long as their Entry_Id differs.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Schema.Column(Order = 1)]
        [System.ComponentModel.DataAnnotations.Key()]
        [System.ComponentModel.DataAnnotations.StringLength(95)]
        public string Entry_Id
        {
            get
            {
                try
                {
                    return _ENTRY_ID;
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
                    this._ENTRY_ID = value;
                }
                catch (System.Exception exc)
                {
                    Support.ModelHelpers.ExceptionLogger.LogException(exc, this, value);
                    throw;
                }
            }
        }


        /// <summary>
        /// Trigger_Name and Trigger_Group carry no Key attribute here. They are plain 150-character
        /// columns, and this mapping allows duplicates across rows.
        /// </summary>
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
        /// Allows 200 characters, the same limit used for Instance_Name in Sched_Scheduler_State,
        /// where that column is part of the key.
        /// </summary>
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
        /// Non-nullable long: this property can never yield null, and an unset instance reports 0.
        /// </summary>
        public long Fired_Time
        {
            get
            {
                try
                {
                    return _FIRED_TIME;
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
                    this._FIRED_TIME = value;
                }
                catch (System.Exception exc)
                {
                    Support.ModelHelpers.ExceptionLogger.LogException(exc, this, value);
                    throw;
                }
            }
        }


        /// <summary>
        /// Sched_Time is a separate long from Fired_Time, and nothing here enforces any relation
        /// between the two, such as one not preceding the other.
        /// </summary>
        public long Sched_Time
        {
            get
            {
                try
                {
                    return _SCHED_TIME;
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
                    this._SCHED_TIME = value;
                }
                catch (System.Exception exc)
                {
                    Support.ModelHelpers.ExceptionLogger.LogException(exc, this, value);
                    throw;
                }
            }
        }


        /// <summary>
        /// Plain int with no range check; zero and negative values are stored unchanged.
        /// </summary>
        public int Priority
        {
            get
            {
                try
                {
                    return _PRIORITY;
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
                    this._PRIORITY = value;
                }
                catch (System.Exception exc)
                {
                    Support.ModelHelpers.ExceptionLogger.LogException(exc, this, value);
                    throw;
                }
            }
        }


        /// <summary>
        /// Capped at 16 characters by StringLength only. The setter accepts any string, including
        /// null or a longer one, and rejection happens only if validation runs before saving.
        /// </summary>
        [System.ComponentModel.DataAnnotations.StringLength(16)]
        public string State
        {
            get
            {
                try
                {
                    return _STATE;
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
                    this._STATE = value;
                }
                catch (System.Exception exc)
                {
                    Support.ModelHelpers.ExceptionLogger.LogException(exc, this, value);
                    throw;
                }
            }
        }


        [System.ComponentModel.DataAnnotations.StringLength(150)]
        public string Job_Name
        {
            get
            {
                try
                {
                    return _JOB_NAME;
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
                    this._JOB_NAME = value;
                }
                catch (System.Exception exc)
                {
                    Support.ModelHelpers.ExceptionLogger.LogException(exc, this, value);
                    throw;
                }
            }
        }


        [System.ComponentModel.DataAnnotations.StringLength(150)]
        public string Job_Group
        {
            get
            {
                try
                {
                    return _JOB_GROUP;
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
                    this._JOB_GROUP = value;
                }
                catch (System.Exception exc)
                {
                    Support.ModelHelpers.ExceptionLogger.LogException(exc, this, value);
                    throw;
                }
            }
        }


        /// <summary>
        /// Is_Nonconcurrent and Requests_Recovery start false on a new instance. The same two flags
        /// also appear on Sched_Job_Detail but are stored independently, so nothing here keeps them
        /// in step.
        /// </summary>
        public bool Is_Nonconcurrent
        {
            get
            {
                try
                {
                    return _IS_NONCONCURRENT;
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
                    this._IS_NONCONCURRENT = value;
                }
                catch (System.Exception exc)
                {
                    Support.ModelHelpers.ExceptionLogger.LogException(exc, this, value);
                    throw;
                }
            }
        }


        public bool Requests_Recovery
        {
            get
            {
                try
                {
                    return _REQUESTS_RECOVERY;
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
                    this._REQUESTS_RECOVERY = value;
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
