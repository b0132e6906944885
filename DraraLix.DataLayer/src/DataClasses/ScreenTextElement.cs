/*
 * Describes a text element on a screen whose only own logic is a per-column validation indexer
 * requiring a parent Screen. Each read refreshes the stored error for that column and notifies
 * IsValid and Error.
 */
using System.Collections.Generic;
using System.Linq.Expressions;

namespace DraraLix.DataLayer.DataClasses
{
    public partial class ScreenTextElement : ScreenElement
    {
        #region Constructors
        public ScreenTextElement()
            : base()
        {
        }
        #endregion


        #region Public Methods & Properties

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public override string this[string columnName]
        {
            get
            {
                string functionReturnValue = null;

                functionReturnValue = null;
                if (_errors.ContainsKey(columnName))
                    _errors.Remove(columnName);

                switch (columnName)
                {
                    case nameof(Screen):
                        // Reads the base property directly; a null Screen yields the shared
                        // parent-screen message, which is also kept in _errors under "Screen".
                        if (base.Screen == null) {
                            functionReturnValue = Resources.ModuleStrings.screenElementValidateParentScreen;
                        }
                        break;
                }
                if (functionReturnValue != null)
                    _errors.Add(columnName, functionReturnValue);

                RaisePropertyChanged(() => IsValid);
                RaisePropertyChanged(() => Error);

                return functionReturnValue;
            }
        }
        #endregion

    }

}
