/*
 * Lays out an ITIC chart's x axis so the decade values 0, 0.01, 0.1, 1, 10, 100 and 1000 sit at
 * equal steps across the viewport. CalculateRange pins the axis to 0 through 1000, GetScaledValue
 * turns one of those values into a pixel offset, and GetUnscaledValue inverts that mapping. Only
 * those seven values are mapped; any other input passes through unchanged in both directions.
 */
using System;
using Infragistics.Controls.Charts;
using System.Windows;
using Support;

namespace DraraLix.PowerQuality.Classes
{
    public class IticXAxisScaler : NumericScaler
    {
        /// <summary>
        /// IticTickmarkValues also reads these bounds to filter its ticks.
        /// </summary>
        public const double ABSOLUTE_ITIC_MAXIMUM_VALUE = 1000.0;
        public const double ABSOLUTE_ITIC_MINIMUM_VALUE = 0.0;
        protected double _mu = 0.5;
        protected double _sigma = 0.075;

        /// <summary>
        /// The passed minimum and maximum are ignored, so the range stays 0 to 1000 for any data.
        /// </summary>
        public override void CalculateRange(NumericAxisBase target, double minimumValue, double maximumValue, out double actualMinimumValue, out double actualMaximumValue)
        {
            actualMinimumValue = 0.0;
            actualMaximumValue = 0.0;
            try
            {
                actualMinimumValue = ABSOLUTE_ITIC_MINIMUM_VALUE;
                actualMaximumValue = ABSOLUTE_ITIC_MAXIMUM_VALUE;
            }
            catch (Exception exception)
            {
                ExceptionHandler.Report(exception, this, target, minimumValue, maximumValue, actualMinimumValue, actualMaximumValue);
                throw;
            }
        }

        public override double GetScaledValue(double unscaledValue, ScalerParams p)
        {
            double halfWidth = 0.0;
            try
            {
                // Zero is checked before p is read, so it maps to 0 without using the viewport.
                if (Math.Abs(unscaledValue) < 1E-05)
                {
                    return unscaledValue;
                }

                // Each step is a sixth of the width: with a width of 600 this is 100, so 0.01
                // gives 100, 0.1 gives 200 and 100 gives 500.
                halfWidth = p.ViewportRect.Width / 6.0;

                // The 0.001 tolerance absorbs rounding in the input: 0.0105 still maps to the
                // first step, while 0.02 falls through and is returned as 0.02.
                if (Math.Abs(unscaledValue - 0.01) < 0.001)
                {
                    return (halfWidth);
                }
                if (Math.Abs(unscaledValue - 0.1) < 0.001)
                {
                    return halfWidth * 2.0;
                }
                if (Math.Abs(unscaledValue - 1.0) < 0.001)
                {
                    return halfWidth * 3.0;
                }
                if (Math.Abs(unscaledValue - 10.0) < 0.001)
                {
                    return halfWidth * 4.0;
                }
                if (Math.Abs(unscaledValue - 100.0) < 0.001)
                {
                    return halfWidth * 5.0;
                }
                if (Math.Abs(unscaledValue - 1000.0) < 0.001)
                {
                    // Returning the full width gives the same result as six steps.
                    return p.ViewportRect.Width;
                }

                return unscaledValue;
            }
            catch (Exception exception)
            {
                ExceptionHandler.Report(exception, this, unscaledValue, p, halfWidth);
                throw;
            }
        }

        public override double GetUnscaledValue(double scaledValue, ScalerParams p)
        {
            double halfWidth = 0.0;
            try
            {
                if (Math.Abs(scaledValue) < 1E-05)
                {
                    return scaledValue;
                }

                halfWidth = p.ViewportRect.Width / 6.0;

                // Here the 0.01 tolerance is in pixels: with a width of 600, 300.005 gives 1.0 and
                // 600 gives 1000.
                if (Math.Abs(scaledValue - halfWidth) < 0.01)
                {
                    return (0.01);
                }
                if (Math.Abs(scaledValue - (halfWidth * 2.0)) < 0.01)
                {
                    return 0.1;
                }
                if (Math.Abs(scaledValue - (halfWidth * 3.0)) < 0.01)
                {
                    return 1.0;
                }
                if (Math.Abs(scaledValue - (halfWidth * 4.0)) < 0.01)
                {
                    return 10.0;
                }
                if (Math.Abs(scaledValue - (halfWidth * 5.0)) < 0.01)
                {
                    return 100.0;
                }
                if (Math.Abs(scaledValue - (halfWidth * 6.0)) < 0.01)
                {
                    return 1000.0;
                }

                return scaledValue;
            }
            catch (Exception exception)
            {
                ExceptionHandler.Report(exception, this, scaledValue, p, halfWidth);
                throw;
            }
        }
    }
}
