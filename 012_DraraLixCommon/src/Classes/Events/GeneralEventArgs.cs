using System;

namespace DraraLix.Common.Classes.Events
{
    /// <summary>
    /// Carries one value with an event, e.g. a control's new angle.
    /// </summary>
    public class GeneralEventArgs : EventArgs
    {
        public GeneralEventArgs(object value)
        {
            Value = value;
        }

        public object Value { get; private set; }
    }
}
