/*
 * A screen element that adds one stored flag, OnIsOk, whose changes are announced through
 * SetProperty. Validation replaces the old "Id" entry in _errors on each check, records a message
 * when Id is negative, and raises IsValid and Error.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DraraLix.DataLayer.DataClasses
{
    public class ScreenStateLed : ScreenElement
    {
        private bool _onIsOk;

        #region Database Fields
        public bool OnIsOk { get { return _onIsOk; } set { SetProperty(ref _onIsOk, value); } }
        #endregion

        #region Validation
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
                        // An Id of 0 passes; only negative values are recorded as errors.
                        if (Id < 0)
                            result = "Id field is required or the Id is not positive!";
                        break;
                }

                if (result != null)
                    _errors.Add(columnName, result);

                RaisePropertyChanged(() => IsValid);
                RaisePropertyChanged(() => Error);
                return result;
            }
        }
        #endregion
    }
}
