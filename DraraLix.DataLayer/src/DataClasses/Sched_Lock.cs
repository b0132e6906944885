/*
 * Maps a row of Sched_Locks, identified only by the composite key Sched_Name (Order 0) and
 * Lock_Name (Order 1), with no other columns. Each property reads or writes its backing field
 * inside a try/catch that reports failures to Support.ModelHelpers.ExceptionLogger.LogException
 * and rethrows them.
 */
namespace DraraLix.DataLayer.DataClasses
{
    using System;
    [System.ComponentModel.DataAnnotations.Schema.Table("Sched_Locks")]
    public class Sched_Lock
    {
        #region Public Constructors



        public Sched_Lock()
        {
        }



        #endregion


        #region Private Fields



        private string _SCHED_NAME;

        private string _LOCK_NAME;



        #endregion


        #region Public Properties



        /// <summary>
        /// Attribute order on the property does not matter, because key position comes from Column
        /// Order. This is still the first key part even though StringLength is listed before Key.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Schema.Column(Order = 0)]
        [System.ComponentModel.DataAnnotations.StringLength(100)]
        [System.ComponentModel.DataAnnotations.Key()]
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
        /// Limited to 40 characters. Each pair of Sched_Name and Lock_Name can occur only once, so
        /// adding an existing pair is a duplicate key.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Schema.Column(Order = 1)]
        [System.ComponentModel.DataAnnotations.Key()]
        [System.ComponentModel.DataAnnotations.StringLength(40)]
        public string Lock_Name
        {
            get
            {
                try
                {
                    return _LOCK_NAME;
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
                    this._LOCK_NAME = value;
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
