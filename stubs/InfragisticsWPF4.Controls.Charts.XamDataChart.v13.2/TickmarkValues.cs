// Stand-in for Infragistics WPF 13.2's TickmarkValues: the base of an axis's major and minor tick positions.
using System.Collections.Generic;

namespace Infragistics.Controls.Charts
{
    public abstract class TickmarkValues
    {
        public virtual void Initialize(TickmarkValuesInitializationParameters initializationParameters)
        {
        }

        public abstract IEnumerable<double> MajorValues();

        public abstract IEnumerable<double> MinorValues();
    }
}
