using System.Collections;
using Microsoft.Practices.Prism.PubSubEvents;

namespace DraraLix.Common.Events
{
    /// <summary>
    /// A chart's data, published for the view that draws it.
    /// </summary>
    public class ChartDataEvent : PubSubEvent<ChartData>
    {
    }

    /// <summary>
    /// The series of one chart, named by its title, with the bounds of its two axes.
    /// </summary>
    public class ChartData
    {
        public ChartData(object sender, string title, IEnumerable data, double xAxisMinimum, double xAxisMaximum, double yAxisMinimum, double yAxisMaximum)
        {
            Sender = sender;
            Title = title;
            Data = data;
            XAxisMinimum = xAxisMinimum;
            XAxisMaximum = xAxisMaximum;
            YAxisMinimum = yAxisMinimum;
            YAxisMaximum = yAxisMaximum;
        }

        public object Sender { get; private set; }
        public string Title { get; private set; }
        public IEnumerable Data { get; private set; }
        public double XAxisMinimum { get; private set; }
        public double XAxisMaximum { get; private set; }
        public double YAxisMinimum { get; private set; }
        public double YAxisMaximum { get; private set; }
    }
}
