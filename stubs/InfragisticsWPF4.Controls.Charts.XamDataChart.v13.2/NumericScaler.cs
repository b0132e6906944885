// Stand-in for Infragistics WPF 13.2's NumericScaler: the base of an axis's value scaling, linear over the viewport.
namespace Infragistics.Controls.Charts
{
    public abstract class NumericScaler
    {
        public abstract void CalculateRange(NumericAxisBase target, double minimumValue, double maximumValue, out double actualMinimumValue, out double actualMaximumValue);

        public abstract double GetScaledValue(double unscaledValue, ScalerParams p);

        public abstract double GetUnscaledValue(double scaledValue, ScalerParams p);
    }
}
