/*
 * Describes a push-button element on a screen. It has a per-column validation indexer that flags a
 * missing parent Screen. It also has unstored aliases that expose the base element's
 * BackgroundColor and DefaultColor under button-specific names, plus an unstored ZIndex.
 */
using System.Collections.Generic;
using System.Linq.Expressions;

namespace DraraLix.DataLayer.DataClasses
{
    public partial class ScreenPushButton : ScreenElement
    {
        #region Constructors
        public ScreenPushButton()
            : base()
        {
        }
        #endregion

        #region Public Methods & Properties

        public override string this[string columnName]
        {
            get
            {
                string functionReturnValue = null;

                functionReturnValue = null;
                // Clears any earlier message for this column first, so a column that is now valid
                // loses its error and the Add below never meets an existing key.
                if (_errors.ContainsKey(columnName))
                    _errors.Remove(columnName);

                // Only Screen is checked; any other name, such as "Color", returns null and leaves
                // that column with no error.
                switch (columnName)
                {
                    case nameof(Screen):
                        if (this.Screen == null)
                        {
                            functionReturnValue = Resources.ModuleStrings.screenElementValidateParentScreen;
                        }
                        break;
                }
                if (functionReturnValue != null)
                    _errors.Add(columnName, functionReturnValue);

                // Raised on every read, whether or not anything changed, so anything bound to
                // IsValid or Error sees the updated error set.
                RaisePropertyChanged(() => IsValid);
                RaisePropertyChanged(() => Error);

                return functionReturnValue;
            }
        }
        #endregion

        /// <summary>
        /// The button's colour.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public string Color
        {
            // Reads and writes go straight to BackgroundColor, and NotMapped keeps the alias from
            // becoming a second column.
            get { return BackgroundColor; }
            set { BackgroundColor = value; }
        }

        /// <summary>
        /// The button's text colour.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public string TextColor
        {
            get { return DefaultColor; }
            set { DefaultColor = value; }
        }

        /// <summary>
        /// The button's stacking order on the screen; not stored.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public int ZIndex { get; set; }


    }
}
