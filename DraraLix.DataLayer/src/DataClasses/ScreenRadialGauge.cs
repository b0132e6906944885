namespace DraraLix.DataLayer.DataClasses
{
    /// <summary>
    /// Represents a level indicator that shows the meter reading as a radial moving in a circular arc.
    /// </summary>
    public partial class ScreenRadialGauge : ScreenElement
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ScreenRadialGauge"/> class.
        /// </summary>
        public ScreenRadialGauge() : base() { }

        /// <summary>
        /// Gets the validation error message for the specified entity property.
        /// </summary>
        /// <returns>The validation error message for the entity property, if any; otherwise, <see langword="null"/>.</returns>
        public override string this[string columnName]
        {
            get
            {
                string msg = null;

                // Removing the old entry first means each lookup reflects the current value rather
                // than an earlier failure.
                if (_errors.ContainsKey(columnName))
                    _errors.Remove(columnName);

                switch (columnName)
                {
                    case nameof(Screen):
                        // A negative ScreenPageId is the only condition flagged as a missing page;
                        // zero passes.
                        if (ScreenId < 0)
                            msg = Resources.ModuleStrings.screenElementValidateScreenPage;

                        break;
                }

                // A message is added only on failure, so no empty entries accumulate for valid
                // columns.
                if (!string.IsNullOrWhiteSpace(msg))
                    _errors.Add(columnName, msg);

                // Bound views are told to re-read validity and the summary error after every
                // check, pass or fail.
                RaisePropertyChanged(() => IsValid);
                RaisePropertyChanged(() => Error);

                return msg;
            }
        }

        /// <summary>
        /// The gauge's trend interval; not stored.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public int Trend { get; set; }
    }
}
