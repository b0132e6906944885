/*
 * Displays a TextElement, a static text label on a SCADA screen canvas, backed by a
 * ScreenTextElement model holding its position, size, color, rotation, font and text. Each
 * property setter writes the model and then updates the control or its textLabel. The constructor
 * applies all stored values through SetDefaultProperties before it forwards the model's change
 * notifications. Left-button drags hand the control to the editor through drag and drop.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using DraraLix.DataLayer.DataClasses;
using DraraLix.Scada.Classes;

namespace DraraLix.Scada.Controls
{
    public partial class TextElement : ScadaControl
    {
        private readonly ScreenTextElement _textElement;

        public TextElement(ScreenTextElement textElement)
        {
            _textElement = textElement;
            InitializeComponent();
            SetDefaultProperties();

            // This subscription comes after SetDefaultProperties, so changes made while applying
            // defaults, such as zeroing a ±360 angle, are not forwarded by OnPropertyChanged.
            _textElement.PropertyChanged += _textElement_PropertyChanged;
        }

        public int Id
        {
            get { return _textElement.Id; }
        }
        public int ScreenId
        {
            get { return _textElement.ScreenId; }
        }
        public int XPos
        {
            get { return _textElement.XPos; }
            set
            {
                _textElement.XPos = value;
                SetValue(Canvas.LeftProperty, (double)value);
            }
        }

        public int YPos
        {
            get { return _textElement.YPos; }
            set
            {
                _textElement.YPos = value;
                SetValue(Canvas.TopProperty, (double)value);
            }
        }
        public Color DefaultColor
        {
            get
            {
                // The color is kept in the model as the text written by the setter's
                // Color.ToString, and it is parsed back here.
                var color = _textElement.DefaultColor.TryParseWindowsMediaColor();

                return color;
            }
            set
            {
                _textElement.DefaultColor = value.ToString();
                textLabel.Background = new SolidColorBrush(value);
            }
        }
        public double Angle
        {
            get { return _textElement.Angle; }
            set
            {
                _textElement.Angle = value;
                // A value within 0.1 of ±360 counts as a full turn and is stored as 0. For
                // example, -359.96 becomes 0. The stored angle, not the raw input, is what gets
                // rotated.
                if (Math.Abs(_textElement.Angle - 360) < 0.1 || Math.Abs(_textElement.Angle - -360) < 0.1)
                {
                    _textElement.Angle = 0;
                }
                this.Rotate(_textElement.Angle.AngleToQuadrant());
            }
        }
        public string Text
        {
            get { return _textElement.Text; }
            set
            {
                _textElement.Text = value;
                textLabel.Content = value;
            }
        }

        [Xceed.Wpf.Toolkit.PropertyGrid.Attributes.ItemsSource(typeof(SortedFontNamesSource))]
        public FontFamily FontName
        {
            get
            {
                return _textElement.FontName.ToFontFamily();
            }
            set
            {
                // Only the family name is persisted. The label font is derived from that saved
                // string rather than from the passed object.
                _textElement.FontName = value.Source;
                textLabel.FontFamily = _textElement.FontName.ToFontFamily();
            }
        }
        public int TextSize
        {
            get { return _textElement.TextSize; }
            set
            {
                _textElement.TextSize = value;
                textLabel.FontSize = _textElement.TextSize;
            }
        }

        private void _textElement_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            OnPropertyChanged(e.PropertyName);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            // With the left button down, the drag carries a text payload so editor drop targets
            // accept it. It also carries this control under "DraggedObjectToRemove".
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                var data = new DataObject();
                data.SetData(DataFormats.StringFormat, "Need a string here so these are recognized as being able to be dropped in the editor");
                data.SetData("DraggedObjectToRemove", this);

                DragDrop.DoDragDrop(this, data, DragDropEffects.Copy | DragDropEffects.Move);
            }
        }
        private void UserControl_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (_textElement != null)
            {
                // The model stores the size truncated to int.
                _textElement.Width = (int)e.NewSize.Width;
            }

            if (_textElement != null)
            {
                _textElement.Height = (int)e.NewSize.Height;
            }

            // The label is inset 6 pixels in each dimension and never smaller than 1. For example,
            // a 100 by 40 control gives a 94 by 34 label, and a width of 5 gives 1.
            textLabel.Width = e.NewSize.Width > 6 ? e.NewSize.Width - 6 : 1;
            textLabel.Height = e.NewSize.Height > 6 ? e.NewSize.Height - 6 : 1;
        }

        public override void LocationChanged()
        {
            // Writes the canvas position back into the model after the control has been moved,
            // dropping any fractional part.
            _textElement.XPos = (int)Canvas.GetLeft(this);
            _textElement.YPos = (int)Canvas.GetTop(this);
        }
        public override void SetCanvasLocation()
        {
            SetValue(Canvas.LeftProperty, (double)_textElement.XPos);
            SetValue(Canvas.TopProperty, (double)_textElement.YPos);
        }

        /// <summary>
        /// Pushes every stored model value onto the control and label, and sets Angle through its
        /// property so normalisation and rotation take effect. Unlike DateTimeElement, it leaves
        /// the cursor unchanged.
        /// </summary>
        private void SetDefaultProperties()
        {
            Width = _textElement.Width;
            Height = _textElement.Height;
            textLabel.FontFamily = _textElement.FontName.ToFontFamily();
            textLabel.FontSize = _textElement.TextSize;
            textLabel.Content = _textElement.Text;
            var color = _textElement.DefaultColor.TryParseWindowsMediaColor();

            if (color != null)
            {
                textLabel.Background = new SolidColorBrush(color);
            }

           Angle = _textElement.Angle;
           SetCanvasLocation();
        }
    }
}
