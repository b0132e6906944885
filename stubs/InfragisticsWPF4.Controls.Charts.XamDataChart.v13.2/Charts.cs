// Stand-in for Infragistics WPF 13.2's XamDataChart axes and series (Infragistics.Controls.Charts): plain
// elements holding the settings the client sets on them; they draw nothing.
using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.infragistics.com/xaml", "Infragistics.Controls.Charts")]

namespace Infragistics.Controls.Charts
{
    public enum AxisLabelsLocation { OutsideTop, OutsideBottom, OutsideLeft, OutsideRight, InsideTop, InsideBottom, InsideLeft, InsideRight }

    public enum MarkerType { Unset, None, Automatic, Circle, Triangle, Pyramid, Square, Diamond, Pentagon, Hexagon, Tetragram, Pentagram, Hexagram }

    public class AxisLabelSettings
    {
        public Brush Foreground { get; set; }
        public AxisLabelsLocation Location { get; set; }
        public double Extent { get; set; }
        public double SpanMargin { get; set; }
        public double Angle { get; set; }
        public VerticalAlignment VerticalAlignment { get; set; }
        public Brush TextColor { get { return Foreground; } set { Foreground = value; } }
    }

    public class TitleSettings
    {
        public Brush Foreground { get; set; }
        public double Angle { get; set; }
        public Brush TextColor { get { return Foreground; } set { Foreground = value; } }
    }

    public abstract class Axis : Control
    {
        public object Label { get; set; }
        public object Title { get; set; }
        public AxisLabelSettings LabelSettings { get; set; }
        public TitleSettings TitleSettings { get; set; }
        public double StrokeThickness { get; set; }
        public double MinExtent { get; set; }
        public virtual bool IsYAxis { get { return false; } }
        public bool IsXAxis { get { return !IsYAxis; } }

        /// <summary>Redraws the axis; the stand-in draws nothing.</summary>
        public void Refresh(bool animate)
        {
        }
    }

    public abstract class NumericAxisBase : Axis
    {
        public double MinimumValue { get; set; }
        public double MaximumValue { get; set; }
        public NumericScaler Scaler { get; set; }
        public TickmarkValues TickmarkValues { get; set; }
    }

    public class NumericXAxis : NumericAxisBase { }

    public class NumericYAxis : NumericAxisBase
    {
        public override bool IsYAxis { get { return true; } }
    }

    public abstract class CategoryAxisBase : Axis
    {
        public IEnumerable ItemsSource { get; set; }
    }

    public class CategoryDateTimeXAxis : CategoryAxisBase
    {
        public string DateTimeMemberPath { get; set; }
        public DateTime MinimumValue { get; set; }
        public DateTime MaximumValue { get; set; }
    }

    public class AxisCollection : ObservableCollection<Axis>
    {
        public Axis this[string name] { get { return this.FirstOrDefault(a => a.Name == name); } }
    }

    public abstract class Series : Control
    {
        public IEnumerable ItemsSource { get; set; }
        public object Legend { get; set; }
        public Brush Brush { get; set; }
        public Brush Outline { get; set; }

        // Lets XAML bind the series' items; a bound value is kept in ItemsSource.
        public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.Register(
            "ItemsSource", typeof(IEnumerable), typeof(Series),
            new PropertyMetadata(null, (d, e) => ((Series)d).ItemsSource = (IEnumerable)e.NewValue));
    }

    public abstract class MarkerSeries : Series
    {
        public MarkerType MarkerType { get; set; }
        public DataTemplate MarkerTemplate { get; set; }
        public Brush MarkerBrush { get; set; }
    }

    public abstract class HorizontalAnchoredCategorySeries : MarkerSeries
    {
        // Dependency properties, as XAML binds the axes by element name.
        public static readonly DependencyProperty XAxisProperty =
            DependencyProperty.Register("XAxis", typeof(CategoryAxisBase), typeof(HorizontalAnchoredCategorySeries));

        public static readonly DependencyProperty YAxisProperty =
            DependencyProperty.Register("YAxis", typeof(NumericYAxis), typeof(HorizontalAnchoredCategorySeries));

        public CategoryAxisBase XAxis
        {
            get { return (CategoryAxisBase)GetValue(XAxisProperty); }
            set { SetValue(XAxisProperty, value); }
        }

        public NumericYAxis YAxis
        {
            get { return (NumericYAxis)GetValue(YAxisProperty); }
            set { SetValue(YAxisProperty, value); }
        }

        public string ValueMemberPath { get; set; }
    }

    public class ColumnSeries : HorizontalAnchoredCategorySeries { }
    public class LineSeries : HorizontalAnchoredCategorySeries { }
    public class SplineSeries : HorizontalAnchoredCategorySeries { }
    public class AreaSeries : HorizontalAnchoredCategorySeries { }

    /// <summary>
    /// XAxis and YAxis here are plain properties, so XAML cannot bind them by element name, unlike
    /// Infragistics, where they are dependency properties.
    /// </summary>
    public class ScatterSeries : MarkerSeries
    {
        public NumericXAxis XAxis { get; set; }
        public NumericYAxis YAxis { get; set; }
        public string XMemberPath { get; set; }
        public string YMemberPath { get; set; }
        public int MaximumMarkers { get; set; }
    }

    public class SeriesCollection : ObservableCollection<Series>
    {
        public Series this[string name] { get { return this.FirstOrDefault(s => s.Name == name); } }
    }
}
