/*
 * Maps one row of Sched_Job_Details to an entity keyed by the three-part composite key Sched_Name,
 * Job_Name and Job_Group, in that Column order. Each property reads or writes a private backing
 * field inside a try/catch. The catch reports any exception to
 * Support.ModelHelpers.ExceptionLogger.LogException, passing the entity and, for setters, the
 * incoming value, then rethrows it unchanged. Besides the key, the row carries a description, a
 * class-name string, four boolean flags and a raw byte payload. No setter validates anything, so
 * the StringLength limits apply only where validation or the database checks them.
 */
using System;

namespace DraraLix.DataLayer.DataClasses
{
    [System.ComponentModel.DataAnnotations.Schema.Table("Sched_Job_Details")]
    public class Sched_Job_Detail
    {
        #region Public Constructors



        /// <summary>
        /// Public parameterless constructor: strings and Job_Data start null and all four flags
        /// start false.
        /// </summary>
        public Sched_Job_Detail()
        {
        }



        #endregion


        #region Private Fields



        private string _SCHED_NAME;

        private string _JOB_NAME;

        private string _JOB_GROUP;

        private string _DESCRIPTION;

        private string _JOB_CLASS_NAME;

        private bool _IS_DURABLE;

        private bool _IS_NONCONCURRENT;

        private bool _IS_UPDATE_DATA;

        private bool _REQUESTS_RECOVERY;

        /// <summary>
        /// Holds whatever array the setter received, without copying it. Changes made to that array
        /// after assignment show through Job_Data.
        /// </summary>
        private byte[] _JOB_DATA;



        #endregion


        #region Public Properties



        /// <summary>
        /// Key part 0 of three. The same 100-character Sched_Name leads the key of each of these
        /// scheduler entities, so rows of every table can be separated by it.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Schema.Column(Order = 0)]
        [System.ComponentModel.DataAnnotations.Key()]
        [System.ComponentModel.DataAnnotations.StringLength(100)]
        public string Sched_Name
        {
            get
            {
                // Wrapping the read means a failure is logged with this entity before a bare throw
                // rethrows it with its original stack trace.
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
                // The setter logs any exception with the value being assigned as an extra
                // argument, then rethrows. Null and empty strings pass straight through to the
                // field.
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
        /// Key part 1: together with Job_Group below, Job_Name must be unique within a Sched_Name.
        /// The same job name may repeat under a different group.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Schema.Column(Order = 1)]
        [System.ComponentModel.DataAnnotations.Key()]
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


        /// <summary>
        /// Key part 2 (Order 2). Removing Key from any one of the three parts would shrink the
        /// composite key and allow rows that are duplicates under the current key.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Schema.Column(Order = 2)]
        [System.ComponentModel.DataAnnotations.Key()]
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
        /// Null is stored as given; only a 250-character length is declared.
        /// </summary>
        [System.ComponentModel.DataAnnotations.StringLength(250)]
        public string Description
        {
            get
            {
                try
                {
                    return _DESCRIPTION;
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
                    this._DESCRIPTION = value;
                }
                catch (System.Exception exc)
                {
                    Support.ModelHelpers.ExceptionLogger.LogException(exc, this, value);
                    throw;
                }
            }
        }


        /// <summary>
        /// Kept as a string only; nothing in this class loads or checks the type it names.
        /// </summary>
        [System.ComponentModel.DataAnnotations.StringLength(250)]
        public string Job_Class_Name
        {
            get
            {
                try
                {
                    return _JOB_CLASS_NAME;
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
                    this._JOB_CLASS_NAME = value;
                }
                catch (System.Exception exc)
                {
                    Support.ModelHelpers.ExceptionLogger.LogException(exc, this, value);
                    throw;
                }
            }
        }


        /// <summary>
        /// Non-nullable bool flags: each maps to a value that cannot be null through this entity
        /// and reads false until set.
        /// </summary>
        public bool Is_Durable
        {
            get
            {
                try
                {
                    return _IS_DURABLE;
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
                    this._IS_DURABLE = value;
                }
                catch (System.Exception exc)
                {
                    Support.ModelHelpers.ExceptionLogger.LogException(exc, this, value);
                    throw;
                }
            }
        }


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


        /// <summary>
        /// Only stored; nothing in this class acts on this flag.
        /// </summary>
        public bool Is_Update_Data
        {
            get
            {
                try
                {
                    return _IS_UPDATE_DATA;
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
                    this._IS_UPDATE_DATA = value;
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


        /// <summary>
        /// The getter returns the stored array itself, so a caller that modifies it changes this
        /// entity's data. No length limit is declared for this payload.
        /// </summary>
        public byte[] Job_Data
        {
            get
            {
                try
                {
                    return _JOB_DATA;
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
                    this._JOB_DATA = value;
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
