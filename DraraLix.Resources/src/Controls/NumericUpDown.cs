/*
 * A WPF spinner control for a double value. Its template must supply PART_TextBox, PART_UpButton
 * and PART_DownButton. The up and down buttons move Value by StepValue and clamp it to Maximum or
 * Minimum. Every change to Value, from any source, is written into the text box as current-culture
 * text. The control handles a template that lacks any of the parts by skipping whatever that part
 * would do.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;

namespace DraraLix.Resources.Controls
{
    public class NumericUpDown : Control
    {
        static NumericUpDown()
        {
            // Sets the default style key to this type, so the control takes its style and template
            // from a theme style keyed by NumericUpDown.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(NumericUpDown), new FrameworkPropertyMetadata(typeof(NumericUpDown)));
           
        }
        #region Property declaration region
        /// <summary>
        /// Defaults are Maximum 999999, Minimum 1, Value 1 and Step 1. No coerce or validate
        /// callbacks are registered, so Value can be set outside Minimum and Maximum. Only the
        /// button handlers clamp it.
        /// </summary>
        public static readonly DependencyProperty MaximumProperty = DependencyProperty.Register("Maximum", typeof(double), typeof(NumericUpDown), new PropertyMetadata(999999.0));
        public static readonly DependencyProperty MinimumProperty = DependencyProperty.Register("Minimum", typeof(double), typeof(NumericUpDown), new PropertyMetadata(1.0));
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register("Value", typeof(double), typeof(NumericUpDown), new FrameworkPropertyMetadata(1.0, OnValueChanged)); 
        /// <summary>
        /// Registered under the name Step, while its CLR wrapper is named StepValue. Both names
        /// reach the same stored value.
        /// </summary>
        public static readonly DependencyProperty StepProperty = DependencyProperty.Register("Step", typeof(double), typeof(NumericUpDown), new FrameworkPropertyMetadata(1.0)); 
        #endregion
        #region Property wrapper region
        public double Maximum
        {
            get
            {
                return (double)GetValue(MaximumProperty);
            }
            set
            {
                SetValue(MaximumProperty, value);
            }
        }
        public double Minimum
        {
            get
            {
                return (double)GetValue(MinimumProperty);
            }
            set
            {
                SetValue(MinimumProperty, value);
            }
        }
        public double Value
        {
            get
            {
                return (double)GetValue(ValueProperty);
            }
            // The text box follows every change of ValueProperty, whether made through this
            // wrapper, a binding or SetValue.
            set
            {
                // OnValueChanged runs only when the value actually changes. This wrapper's own
                // text update also rewrites the text when the same value is set again.
                this.SetValue(ValueProperty, value);
                if (_textBox != null)
                    _textBox.Text = value.ToString(CultureInfo.CurrentCulture);
            }
        }
        public double StepValue
        {
            get
            {
                return (double)GetValue(StepProperty);
            }
            set
            {
                SetValue(StepProperty, value);
            }
        }
        #endregion



        System.Windows.Controls.Button _UpButton;
        System.Windows.Controls.Button _DownButton;
        System.Windows.Controls.TextBox _textBox;

        /// <summary>
        /// Formats the value with the current culture, so 1.5 shows as "1,5" under a culture with a
        /// comma decimal separator. The null check covers changes made before the template is
        /// applied.
        /// </summary>
        private static void OnValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = (NumericUpDown)d;
            if (control._textBox != null)
                control._textBox.Text = ((double)e.NewValue).ToString(CultureInfo.CurrentCulture);
        }
        #region OnApplyTemplate
        public override void OnApplyTemplate()
        {
            try
            {
                base.OnApplyTemplate();
                // The parts are looked up by name with as-casts. A missing part, or one of another
                // type, yields null, and its text update or click handling is skipped.
                _textBox = this.Template.FindName("PART_TextBox", this) as System.Windows.Controls.TextBox;
                _UpButton = this.Template.FindName("PART_UpButton", this) as System.Windows.Controls.Button;
                _DownButton = this.Template.FindName("PART_DownButton", this) as System.Windows.Controls.Button;
                if (_UpButton != null)
                    _UpButton.Click += _UpButton_Click;
                if (_DownButton != null)
                    _DownButton.Click += _DownButton_Click;
            }
            catch(Exception)
            {
                throw;
            }
        } 
        #endregion

        /// <summary>
        /// Does nothing at or below Minimum. Otherwise it subtracts one step and clamps. Example:
        /// Minimum 1, Value 1.5, Step 1 gives 0.5, which is raised to 1.
        /// </summary>
        void _DownButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (Value > Minimum)
                {
                    this.Value = Value - StepValue;
                    if (Value < Minimum)
                        this.Value = Minimum;
                }
            }
            catch(Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Does nothing at or above Maximum. Otherwise it adds one step and clamps. Example:
        /// Maximum 999999, Value 999998.5, Step 1 gives 999999.5, which is lowered to 999999.
        /// </summary>
        void _UpButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (Value < Maximum)
                {
                    this.Value = Value + StepValue;
                    // A clamp assigns Value a second time, so a clamped press raises two value
                    // changes.
                    if (Value > Maximum)
                        this.Value = Maximum;
                }
            }
            catch(Exception)
            {
                throw;
            }
        }

    }
}
