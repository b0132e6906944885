/*
 * Supplies the chart's major tick positions for an ITIC axis: a fixed set of seven decade values
 * from 0 to 1000, kept only where they fall inside the range set in Initialize, with no minor
 * ticks. Initialize copies the bounds from IticXAxisScaler's constants, and MajorValues filters
 * through IsInRange, so the two must agree for all seven ticks to appear.
 */
using System;
using Infragistics.Controls.Charts;
using System.Collections.Generic;
using System.Linq;
using Support;

namespace DraraLix.PowerQuality.Classes
{
    public class IticTickmarkValues : TickmarkValues
    {
        protected double _first;
        protected double _last;
        protected System.Windows.Media.DoubleCollection _iticValues;

        public IticTickmarkValues() : base()
        {
            // The values after 0 sit one decade apart, the same seven values IticXAxisScaler
            // places at equal sixths of the viewport width.
            System.Windows.Media.DoubleCollection collection = new System.Windows.Media.DoubleCollection();
            collection.Add(0.0);
            collection.Add(0.01);
            collection.Add(0.1);
            collection.Add(1.0);
            collection.Add(10.0);
            collection.Add(100.0);
            collection.Add(1000.0);
            this._iticValues = collection;
        }

        public override void Initialize(TickmarkValuesInitializationParameters initializationParameters)
        {
            try
            {
                base.Initialize(initializationParameters);
                this._first = IticXAxisScaler.ABSOLUTE_ITIC_MINIMUM_VALUE;
                this._last = IticXAxisScaler.ABSOLUTE_ITIC_MAXIMUM_VALUE;
            }
            catch (Exception exception)
            {
                ExceptionHandler.Report(exception, this, initializationParameters);
                throw;
            }
        }

        public override IEnumerable<double> MajorValues()
        {
            IEnumerable<double> enumerable = null;
            try
            {
                // Where is deferred, so IsInRange reads _first and _last when the caller
                // enumerates; before Initialize both are 0.0 and only the 0.0 tick passes.
                return this._iticValues.Where<double>(new Func<double, bool>(this.IsInRange));
            }
            catch (Exception exception)
            {
                ExceptionHandler.Report(exception, this, enumerable);
                throw;
            }
        }

        public override IEnumerable<double> MinorValues()
        {
            try
            {
                // An empty array means no minor ticks are drawn between the decades.
                return new double[0];
            }
            catch (Exception exception)
            {
                ExceptionHandler.Report(exception, this);
                throw;
            }
        }

        private bool IsInRange(double value)
        {
            try
            {
                // Both bounds are inclusive, so with 0 and 1000 the end ticks 0.0 and 1000.0 are
                // kept and all seven values pass.
                if (value >= this._first)
                {
                    return (value <= this._last);
                }
                return false;
            }
            catch (Exception exception)
            {
                ExceptionHandler.Report(exception, this, value);
                throw;
            }
        }
    }
}
