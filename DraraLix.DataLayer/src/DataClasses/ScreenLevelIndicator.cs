namespace DraraLix.DataLayer.DataClasses
{
    /// <summary>
    /// Represents an level indicator that determines the filling of the screen element.
    /// </summary>
    public class ScreenLevelIndicator : ScreenElement
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ScreenLevelIndicator"/> class.
        /// </summary>
        public ScreenLevelIndicator() : base() { }

        /// <summary>
        /// Gets the validation error message for the specified entity property.
        /// </summary>
        /// <returns>The validation error message for the entity property, if any; otherwise, <see langword="null"/>.</returns>
        public override string this[string columnName]
        {
            get
            {
                string msg = null;

                // A stale entry for this column is dropped first, so a value corrected since the
                // last check no longer counts as an error.
                if (_errors.ContainsKey(columnName))
                    _errors.Remove(columnName);

                switch (columnName)
                {
                    case nameof(Screen):
                        // Only a negative ScreenPageId is treated as missing; zero passes this
                        // check.
                        if (ScreenId < 0)
                            msg = Resources.ModuleStrings.screenElementValidateScreenPage;

                        break;
                }

                // The error is recorded only when a message was produced, so a valid column leaves
                // no entry behind.
                if (!string.IsNullOrWhiteSpace(msg))
                    _errors.Add(columnName, msg);

                // Both notifications are raised on every query, since the error set may have
                // changed whichever branch ran.
                RaisePropertyChanged(() => IsValid);
                RaisePropertyChanged(() => Error);

                return msg;
            }
        }
    }
}
