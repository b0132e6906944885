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

                string result = null;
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

        /// <summary>
        /// The display's decimals.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public int DecimalDigits
        {
            get { return NumberOfDecimals; }
            set { NumberOfDecimals = value; }
        }

        /// <summary>
        /// The display's digits.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public int IntegerDigits
        {
            get { return NumberOfDigits; }
            set { NumberOfDigits = value; }
        }

        /// <summary>
        /// The segments' colour.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public string ForegroundColor
        {
            get { return DefaultColor; }
            set { DefaultColor = value; }
        }

        /// <summary>
        /// The display's width as the control sizes it.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public int XOrigin
        {
            get { return Width; }
            set { Width = value; }
        }

        /// <summary>
        /// The display's height as the control sizes it.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public int YOrigin
        {
            get { return Height; }
            set { Height = value; }
        }

        /// <summary>
        /// The digits shown in the designer; not stored.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public int DigitsDesign { get; set; }

        /// <summary>
        /// The designer's display format; not stored.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public int Format { get; set; }
    }
}
