namespace DraraLix.DataLayer.DataClasses
{
    /// <summary>
    /// Represents a value display on the screen.
    /// </summary>
    public partial class ScreenValueDisplay : ScreenElement
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ScreenValueDisplay"/> class.
        /// </summary>
        public ScreenValueDisplay() : base() { }

        /// <summary>
        /// Gets the validation error message for the specified entity property.
        /// </summary>
        /// <returns>The validation error message for the entity property, if any; otherwise, <see langword="null"/>.</returns>
        public override string this[string columnName]
        {
            get
            {
                string msg = null;

                // Clearing the previous entry before re-checking keeps a fixed value from staying
                // flagged.
                if (_errors.ContainsKey(columnName))
                    _errors.Remove(columnName);

                switch (columnName)
                {
                    case nameof(Screen):
                        // A negative ScreenPageId counts as unassigned; zero is accepted.
                        if (ScreenId < 0)
                            msg = Resources.ModuleStrings.screenElementValidateScreenPage;

                        break;
                }

                // Only a non-blank message is stored, so the error set holds failing columns
                // alone.
                if (!string.IsNullOrWhiteSpace(msg))
                    _errors.Add(columnName, msg);

                // IsValid and Error are refreshed on each lookup because the error set may have
                // just gained or lost this column.
                RaisePropertyChanged(() => IsValid);
                RaisePropertyChanged(() => Error);

                return msg;
            }
        }
    }
}
