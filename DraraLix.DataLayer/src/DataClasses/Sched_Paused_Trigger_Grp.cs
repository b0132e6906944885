/*
 * Maps a row of Sched_Paused_Trigger_Grps, a table made only of a two-part key: Sched_Name at
 * Order 0 and Trigger_Group at Order 1. Both properties wrap their field access in a try/catch
 * that passes the exception to Support.ModelHelpers.ExceptionLogger.LogException and rethrows it.
 */
namespace DraraLix.DataLayer.DataClasses
{
    using System;
    [System.ComponentModel.DataAnnotations.Schema.Table("Sched_Paused_Trigger_Grps")]
    public class Sched_Paused_Trigger_Grp
    {
        #region Public Constructors



        /// <summary>
        /// The parameterless constructor leaves both key fields null, so both must be set before an
        /// instance identifies a row.
        /// </summary>
        public Sched_Paused_Trigger_Grp()
        {
        }



        #endregion


        #region Private Fields



        private string _SCHED_NAME;

        private string _TRIGGER_GROUP;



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
        /// Uses the same 150-character limit as the trigger group columns in the other classes.
        /// Since the whole row is the key, each group name appears at most once per Sched_Name.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Schema.Column(Order = 1)]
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

            // No normalisation happens on set, so groups differing only in case or trailing spaces
            // are distinct values here.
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



        #endregion
    }
}
