using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DraraLix.DataLayer.DataClasses
{
    public partial class ScreenNumericDisplay : ScreenElement
    {
        #region Validation
        /// <summary>
        /// Same scheme as Screen: clear this column's old entry, re-check it, and store only a new
        /// failure. Only Id is checked, and zero is allowed.
        /// </summary>
        public override string this[string columnName]
        {
            get
            {
                if (_errors.ContainsKey(columnName))
                    _errors.Remove(columnName);

                var result = (string)null;
                switch (columnName)
                {
                    case ("Id"):
                        if (Id < 0)
                            result = "Id field is required or the Id is not positive!";
                        break;
                }

                if (result != null)
                    _errors.Add(columnName, result);

                // Both summaries are raised because they read the _errors collection that was just
                // updated.
                RaisePropertyChanged(() => IsValid);
                RaisePropertyChanged(() => Error);
                return result;
            }
        }
        #endregion
    }
}
