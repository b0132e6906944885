using System.Windows;
using System.Windows.Media;
using DraraLix.DataLayer.Helpers;

namespace DraraLix.Scada.Controls
{
    /// <summary>
    /// The designer's settings of the control that the property grid lists and the copy
    /// takes over; those the element has are kept there, the others on the control only.
    /// </summary>
    public partial class DeviceElement
    {
        public double OrientationX { get; set; }
        public double OrientationY { get; set; }
        public double RotationAngle
        {
            get { return _imageElement.RotationAngle; }
            set { _imageElement.RotationAngle = value; }
        }
    }

    /// <summary>
    /// The designer's settings of the control that the property grid lists and the copy
    /// takes over; those the element has are kept there, the others on the control only.
    /// </summary>
    public partial class LevelIndicator
    {
        public double LedChangeTreshold { get; set; }
        public Color LedColor { get; set; }
        public Color LedColorOff { get; set; }
        public Color LedColorOn { get; set; }
        public Color LedSpecificColor0 { get; set; }
        public Color LedSpecificColor1 { get; set; }
        public Color LedSpecificColor2 { get; set; }
        public Color LedSpecificColor3 { get; set; }
        public Color LedSpecificColor4 { get; set; }
        public Color LedSpecificColor5 { get; set; }
        public bool LedSpecificColors { get; set; }
        public double OrientationX { get; set; }
        public double OrientationY { get; set; }
        public double RotationAngle
        {
            get { return _levelIndicator.RotationAngle; }
            set { _levelIndicator.RotationAngle = value; }
        }
    }

    /// <summary>
    /// The designer's settings of the control that the property grid lists and the copy
    /// takes over; those the element has are kept there, the others on the control only.
    /// </summary>
    public partial class GraphElement
    {
        public double CursorPosition { get; set; }
        public string DataVisibility { get; set; }
        public string Description
        {
            get { return _graphElement.Description; }
            set { _graphElement.Description = value; }
        }
        public double Divisions { get; set; }
        public string DriverInterface
        {
            get { return _graphElement.DriverInterface; }
            set { _graphElement.DriverInterface = value; }
        }
        public string Execution { get; set; }
        public Color LineColor { get; set; }
        public bool MouseCoordinatesVisible { get; set; }
        public int NumberOfDigits
        {
            get { return _graphElement.NumberOfDigits; }
            set { _graphElement.NumberOfDigits = value; }
        }
        public double PointSize { get; set; }
        public int Precision
        {
            get { return _graphElement.Precision; }
            set { _graphElement.Precision = value; }
        }
        public int RefreshRate
        {
            get { return _graphElement.RefreshRate; }
            set { _graphElement.RefreshRate = value; }
        }
        public string RelatedObjected { get; set; }
        public double Scale { get; set; }
        public SelectionPeriod SelectionPeriod
        {
            get { return _graphElement.SelectionPeriod; }
            set { _graphElement.SelectionPeriod = value; }
        }
        public bool ShowGridLines { get; set; }
        public double SimulationMaximum { get; set; }
        public double SimulationMinimum { get; set; }
        public string UnitX
        {
            get { return _graphElement.UnitX; }
            set { _graphElement.UnitX = value; }
        }
        public string UnitY
        {
            get { return _graphElement.UnitY; }
            set { _graphElement.UnitY = value; }
        }
    }

    /// <summary>
    /// The designer's settings of the control that the property grid lists and the copy
    /// takes over; those the element has are kept there, the others on the control only.
    /// </summary>
    public partial class ValueDisplay
    {
        public string DisplayFormat { get; set; }
        public string DisplayStyle { get; set; }
        public Color NegativeUpColor { get; set; }
        public Color ValueColor { get; set; }
        public double ValueHiState { get; set; }
        public double ValueLowState { get; set; }
    }

    /// <summary>
    /// The designer's settings of the control that the property grid lists and the copy
    /// takes over; those the element has are kept there, the others on the control only.
    /// </summary>
    public partial class TextElement
    {
        public TextAlignment TextAlignment { get; set; }
        public TextWrapping TextWrapping { get; set; }
    }

    /// <summary>
    /// The designer's settings of the control that the property grid lists and the copy
    /// takes over; those the element has are kept there, the others on the control only.
    /// </summary>
    public partial class SwitchElectrical
    {
        public string BindingPath
        {
            get { return _switchElectrical.BindingPath; }
            set { _switchElectrical.BindingPath = value; }
        }
        public int BlinkTime
        {
            get { return _switchElectrical.BlinkTime; }
            set { _switchElectrical.BlinkTime = value; }
        }
        public string StateMonitoringClosedSwitch { get; set; }
        public string StateMonitoringOpenSwitch { get; set; }
        public int SwitchAlignment
        {
            get { return _switchElectrical.SwitchAlignment; }
            set { _switchElectrical.SwitchAlignment = value; }
        }
        public string SwitchDimensions { get; set; }
        public string SwitchElectricalType { get; set; }
    }

    /// <summary>
    /// The designer's settings of the control that the property grid lists and the copy
    /// takes over; those the element has are kept there, the others on the control only.
    /// </summary>
    public partial class RadialGauge
    {
        /// <summary>The needle's value.</summary>
        public int Value
        {
            get { return (int)gauge.Scales[0].Needles[0].Value; }
            set { gauge.Scales[0].Needles[0].Value = value; }
        }
        public double AlarmHi { get; set; }
        public double AlarmLo { get; set; }
        public bool IsHiWarningEnabled { get; set; }
        public bool IsLoWarningEnabled { get; set; }
        public bool IsWarningEnabled { get; set; }
        public int Precision
        {
            get { return _radialGauge.Precision; }
            set { _radialGauge.Precision = value; }
        }
        public Color ScaleBrushMaxColor { get; set; }
        public bool ScaleBrushMaxSpecified { get; set; }
        public Color ScaleBrushMinColor { get; set; }
        public bool ScaleBrushMinSpecified { get; set; }
        public Color ScaleBrushTicksColor { get; set; }
        public bool ScaleBrushTicksSpecified { get; set; }
        public double TickIntervalMinor { get; set; }
        public string UnitLabel { get; set; }
        public bool UnitLabelShow { get; set; }
        public bool ValueShow { get; set; }
    }

    /// <summary>
    /// The designer's settings of the control that the property grid lists and the copy
    /// takes over; those the element has are kept there, the others on the control only.
    /// </summary>
    public partial class PushButton
    {
        public bool BindKeyboard { get; set; }
        public string BindingPath
        {
            get { return _pushButton.BindingPath; }
            set { _pushButton.BindingPath = value; }
        }
        public string CommandConfigData { get; set; }
        public string DriverInterface
        {
            get { return _pushButton.DriverInterface; }
            set { _pushButton.DriverInterface = value; }
        }
        public bool LabelVisible { get; set; }
        public string OffXamlStyle { get; set; }
        public string OnXamlStyle { get; set; }
        public string PushButtonLabel { get; set; }
        public string VisibilityControl { get; set; }
    }

    /// <summary>
    /// The designer's settings of the control that the property grid lists and the copy
    /// takes over; those the element has are kept there, the others on the control only.
    /// </summary>
    public partial class StateLed
    {
        public string BindingPath
        {
            get { return _stateLed.BindingPath; }
            set { _stateLed.BindingPath = value; }
        }
        public double StateTreshold { get; set; }
        public Color ValueColorOff { get; set; }
        public Color ValueColorOn { get; set; }
    }

    /// <summary>
    /// The designer's settings of the control that the property grid lists and the copy
    /// takes over; those the element has are kept there, the others on the control only.
    /// </summary>
    public partial class ToggleSwitch
    {
        public bool BindKeyboard { get; set; }
        public string BindingPath
        {
            get { return _toggleSwitch.BindingPath; }
            set { _toggleSwitch.BindingPath = value; }
        }
        public string CommandConfigData { get; set; }
        public string ConfirmationMessage
        {
            get { return _toggleSwitch.ConfirmationMessage; }
            set { _toggleSwitch.ConfirmationMessage = value; }
        }
        public string DriverInterface
        {
            get { return _toggleSwitch.DriverInterface; }
            set { _toggleSwitch.DriverInterface = value; }
        }
        public bool EnableConfirmation
        {
            get { return _toggleSwitch.EnableConfirmation; }
            set { _toggleSwitch.EnableConfirmation = value; }
        }
        public bool ReturnToOff
        {
            get { return _toggleSwitch.ReturnToOff; }
            set { _toggleSwitch.ReturnToOff = value; }
        }
        public double ValueHiState { get; set; }
        public double ValueLowState { get; set; }
    }

    /// <summary>
    /// The designer's settings of the control that the property grid lists and the copy
    /// takes over; those the element has are kept there, the others on the control only.
    /// </summary>
    public partial class NumericDisplay
    {
        public string BackgroundColor
        {
            get { return _numericDisplay.BackgroundColor; }
            set { _numericDisplay.BackgroundColor = value; }
        }
        public string BindingPath
        {
            get { return _numericDisplay.BindingPath; }
            set { _numericDisplay.BindingPath = value; }
        }
        public string DisplayFormat { get; set; }
        public string DisplayStyle { get; set; }
        public Color NegativeUpColor { get; set; }
        public Color ValueColor { get; set; }
        public double ValueHiState { get; set; }
        public double ValueLowState { get; set; }
        public string VisibilityControl { get; set; }
    }

    /// <summary>
    /// The designer's settings of the control that the property grid lists and the copy
    /// takes over; those the element has are kept there, the others on the control only.
    /// </summary>
    public partial class DateTimeElement
    {
        public string BindingPath
        {
            get { return _dateTimeElement.BindingPath; }
            set { _dateTimeElement.BindingPath = value; }
        }
        public string DriverInterface
        {
            get { return _dateTimeElement.DriverInterface; }
            set { _dateTimeElement.DriverInterface = value; }
        }
        public bool TimeDiffrenceHide { get; set; }
    }

    /// <summary>
    /// The designer's settings of the control that the property grid lists and the copy
    /// takes over; those the element has are kept there, the others on the control only.
    /// </summary>
    public partial class HotSpot
    {
        public string ButtonKeyCommandBind { get; set; }
        public string HotSpotAppearance { get; set; }
        public double Transparency { get; set; }
    }
}
