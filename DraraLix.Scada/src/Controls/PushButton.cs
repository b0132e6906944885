/*
 * Shows a stored push-button record as a WPF button on a canvas and keeps the two in step. Setters
 * write each value into the record first and then mirror it onto the visual (position, colours,
 * rotation, text, font, size). Getters read back from the record, and Build applies the record's
 * stored values once during construction. A click resolves the linked action, which is loaded from
 * the database on first use, and saves an "EXECUTE-ACTION" command row carrying that action's id.
 * Change notifications raised by the record are re-raised by the control, and moving the mouse
 * with the left button held starts a drag-and-drop that carries the control itself.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Media;
using Singletons;

namespace DraraLix.Scada.Controls
{
    /// <summary>
    ///     Interaction logic for PushButton
    /// </summary>
    public partial class PushButton
    {
        /// <summary>
        /// Last background colour that was parsed or set. The Color getter falls back to it when
        /// the record's string does not parse, and it holds the default Color value until the first
        /// success.
        /// </summary>
        private Color _Color;
        /// <summary>
        /// Same role as _Color, but for the text colour.
        /// </summary>
        private Color _TextColor;
        /// <summary>
        /// Lazily filled by the Action getter. It stays null while no matching database row exists,
        /// so every get repeats the query until one is found.
        /// </summary>
        private Classes.Action _action;
        /// <summary>
        /// Backing record for every persisted value; the control's own fields only cache what can
        /// be derived from it.
        /// </summary>
        private readonly DataLayer.DataClasses.ScreenPushButton _pushButton;

        public PushButton(DataLayer.DataClasses.ScreenPushButton pushButton)
        {
            // Assigned before Build runs, because Build reads every visual setting from this
            // record.
            this._pushButton = pushButton;

            InitializeComponent();
            Build();

            // Subscribing keeps a reference from the record to this control for as long as the
            // handler stays attached.
            _pushButton.PropertyChanged += _pushButton_PropertyChanged;
        }

        public Int32 Id
        {
            get
            {
                try
                {
                    return _pushButton.Id;
                }
                catch (Exception ex)
                {
                    // Each member follows the same pattern: log the exception together with this
                    // control and any relevant values, then rethrow with a bare throw so the
                    // original stack trace is kept.
                    ExceptionLogger.WriteException(ex, this);
                    throw;
                }
            }
        }
        public Int32 ScreenId
        {
            get
            {
                try
                {
                    return _pushButton.ScreenId;
                }
                catch (Exception ex)
                {
                    ExceptionLogger.WriteException(ex, this);
                    throw;
                }
            }
        }
        public Int32 XPos
        {
            get
            {
                try
                {
                    return _pushButton.XPos;
                }
                catch (Exception ex)
                {
                    ExceptionLogger.WriteException(ex, this);
                    throw;
                }
            }
            set
            {
                try
                {
                    _pushButton.XPos = value;
                    // Moves the control on its canvas at once, so the visual position matches the
                    // record without waiting for SetCanvasLocation.
                    Canvas.SetLeft(this, value);
                }
                catch (Exception ex)
                {
                    ExceptionLogger.WriteException(ex, this, value);
                    throw;
                }
            }
        }
        public Int32 YPos
        {
            get
            {
                try
                {
                    return _pushButton.YPos;
                }
                catch (Exception ex)
                {
                    ExceptionLogger.WriteException(ex, this);
                    throw;
                }
            }
            set
            {
                try
                {
                    _pushButton.YPos = value;
                    Canvas.SetTop(this, value);
                }
                catch (Exception ex)
                {
                    ExceptionLogger.WriteException(ex, this, value);
                    throw;
                }
            }
        }
        public Color Color
        {
            get
            {
                Object c = null;
                try
                {
                    // Returns null when the stored string is not a colour. The getter then returns
                    // the cached _Color, and as a side effect it refreshes that cache on every
                    // successful parse.
                    c = _pushButton.Color.TryParseWindowsMediaColor();
                    if (c != null)
                        _Color = (Color) c;
                    return _Color;
                }
                catch (Exception ex)
                {
                    ExceptionLogger.WriteException(ex, this, c);
                    throw;
                }
            }
            set
            {
                try
                {
                    _Color = value;

                    // Color.ToString gives the "#AARRGGBB" form, so opaque red is stored as
                    // "#FFFF0000".
                    _pushButton.Color = value.ToString();
                    // A new brush is created on each set, so the button reflects the change
                    // immediately.
                    btnAction.Background = new SolidColorBrush(_Color);
                }
                catch (Exception ex)
                {
                    ExceptionLogger.WriteException(ex, this, value);
                    throw;
                }
            }
        }
        public Color TextColor
        {
            get
            {
                Object c = null;
                try
                {
                    c = _pushButton.TextColor.TryParseWindowsMediaColor();
                    if (c != null)
                        _TextColor = (Color) c;
                    return _TextColor;
                }
                catch (Exception ex)
                {
                    ExceptionLogger.WriteException(ex, this, c);
                    throw;
                }
            }
            set
            {
                try
                {
                    _TextColor = value;

                    _pushButton.TextColor = value.ToString();
                    btnAction.Foreground = new SolidColorBrush(_TextColor);
                }
                catch (Exception ex)
                {
                    ExceptionLogger.WriteException(ex, this, value);
                    throw;
                }
            }
        }
        public Double Angle
        {
            get
            {
                try
                {
                    return _pushButton.Angle;
                }
                catch (Exception ex)
                {
                    ExceptionLogger.WriteException(ex, this);
                    throw;
                }
            }
            set
            {
                try
                {
                    _pushButton.Angle = value;
                    // Angles within 0.1 of a full turn are stored as 0. For example, 359.95
                    // becomes 0 while 359.8 is kept, and other values such as 450 are stored
                    // unchanged. The single | evaluates both comparisons, which gives the same
                    // result here as ||.
                    if (Math.Abs(_pushButton.Angle - 360) < 0.1 | Math.Abs(_pushButton.Angle - (-360)) < 0.1)
                        _pushButton.Angle = 0;
                    // The stored angle is converted by ToTransformRotate before being applied as
                    // the control's rotation.
                    this.Rotate(_pushButton.Angle.ToTransformRotate());
                }
                catch (Exception ex)
                {
                    ExceptionLogger.WriteException(ex, this, value);
                    throw;
                }
            }
        }
        public String Text
        {
            get
            {
                try
                {
                    return _pushButton.Text;
                }
                catch (Exception ex)
                {
                    ExceptionLogger.WriteException(ex, this);
                    throw;
                }
            }
            set
            {
                try
                {
                    _pushButton.Text = value;
                    // The button's content is the plain string, so the caption and the record's
                    // Text stay identical.
                    btnAction.Content = value;
                }
                catch (Exception ex)
                {
                    ExceptionLogger.WriteException(ex, this, value);
                    throw;
                }
            }
        }

        /// <summary>
        /// The property grid offers its drop-down of font names from SortedFontNamesSource.
        /// </summary>
        [Xceed.Wpf.Toolkit.PropertyGrid.Attributes.ItemsSource(typeof(Classes.SortedFontNamesSource))]
        public System.Windows.Media.FontFamily FontName
        {
            get
            {
                try
                {
                    return _pushButton.FontName.ToFontFamily();
                }
                catch (Exception ex)
                {
                    ExceptionLogger.WriteException(ex, this);
                    throw;
                }
            }
            set
            {
                try
                {
                    // Only the family's Source name is persisted. The button's font is then
                    // rebuilt from that stored name, so the visual shows exactly what the record
                    // holds.
                    _pushButton.FontName = value.Source;
                    btnAction.FontFamily = _pushButton.FontName.ToFontFamily();
                }
                catch (Exception ex)
                {
                    ExceptionLogger.WriteException(ex, this, value);
                    throw;
                }
            }
        }
        public Int32 TextSize
        {
            get
            {
                try
                {
                    return _pushButton.TextSize;
                }
                catch (Exception ex)
                {
                    ExceptionLogger.WriteException(ex, this);
                    throw;
                }
            }
            set
            {
                try
                {
                    _pushButton.TextSize = value;
                    // The integer size is widened to WPF's double FontSize.
                    btnAction.FontSize = _pushButton.TextSize;
                }
                catch (Exception ex)
                {
                    ExceptionLogger.WriteException(ex, this, value);
                    throw;
                }
            }
        }

        /// <summary>
        /// The property grid edits this property through ActionEditor instead of a plain text box.
        /// </summary>
        [System.ComponentModel.Editor(typeof(Classes.ActionEditor), typeof(Classes.ActionEditor))]
        public Classes.Action Action
        {
            get
            {
                DataLayer.EfClasses.DraraLixDbContext db = null;
                DataLayer.DataClasses.Action action = null;
                Classes.Action messageAction = null;
                try
                {
                    if (_action == null)
                    {
                        using (db = new DataLayer.EfClasses.DraraLixDbContext())
                        {
                            // Matches the action whose Id, written as text, equals the record's
                            // Action1 string; for example, Action1 "42" matches the action with Id
                            // 42. A null or unmatched Action1 yields null.
                            action = db.Actions.FirstOrDefault(a => a.Id.ToString() == _pushButton.Action1);
                            if (action != null)
                            {
                                // Wraps the database row in the lightweight action type, with its
                                // Id formatted in invariant culture and its Name used as the
                                // Description.
                                messageAction = new Classes.Action
                                {
                                    Id = action.Id.ToString(CultureInfo.InvariantCulture),
                                    Description = action.Name
                                };
                                // Caching here means later gets, including every click, skip the
                                // database until the setter replaces the value.
                                _action = messageAction;
                            }
                        }
                    }
                    return _action;
                }
                catch (Exception ex)
                {
                    ExceptionLogger.WriteException(ex, this, db, action, messageAction);
                    throw;
                }
            }
            set
            {
                try
                {
                    // Assigning an action with the same Id as the cached one does nothing, which
                    // avoids rewriting Action1 for an unchanged choice.
                    if (_action != null && (_action.Id.Equals(value.Id)))
                        return;

                    _action = value;
                    // Only the Id text is persisted. The Description lives in the cache alone and
                    // is reloaded from the database on a fresh control.
                    _pushButton.Action1 = _action.Id;
                }
                catch (Exception ex)
                {
                    ExceptionLogger.WriteException(ex, this, value);
                    throw;
                }
            }
        }

        private void _pushButton_PropertyChanged(Object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            try
            {
                // Re-raises under the same property name, so bindings on the control also see
                // changes made directly to the record.
                OnPropertyChanged(e.PropertyName);
            }
            catch (Exception ex)
            {
                ExceptionLogger.WriteException(ex, this, sender, e);
                throw;
            }
        }

        protected override void OnMouseMove(System.Windows.Input.MouseEventArgs e)
        {
            System.Windows.DataObject dataObj = null;
            try
            {
                base.OnMouseMove(e);
                if (e.LeftButton == System.Windows.Input.MouseButtonState.Pressed)
                {
                    dataObj = new System.Windows.DataObject();
                    // The plain string "CONTROL" lets a drop target detect a control drag, and the
                    // "Control" entry carries this instance so the target can move or copy it.
                    dataObj.SetData(System.Windows.DataFormats.StringFormat, "CONTROL");
                    dataObj.SetData("Control", this);
                    // DoDragDrop does not return until the drag ends, and it allows either a move
                    // or a copy.
                    System.Windows.DragDrop.DoDragDrop(this, dataObj, System.Windows.DragDropEffects.Move | System.Windows.DragDropEffects.Copy);
                }
            }
            catch (Exception ex)
            {
                ExceptionLogger.WriteException(ex, this, e, dataObj);
                throw;
            }
        }

        private void UserControl_SizeChanged(Object sender, System.Windows.SizeChangedEventArgs e)
        {
            try
            {
                // Width and height are truncated to whole pixels, so a width of 120.7 is stored as
                // 120. The null checks skip any size event that arrives before a record exists.
                if (_pushButton != null)
                    _pushButton.Width = (Int32) e.NewSize.Width;
                if (_pushButton != null)
                    _pushButton.Height = (Int32) e.NewSize.Height;
            }
            catch (Exception ex)
            {
                ExceptionLogger.WriteException(ex, this, sender, e);
                throw;
            }
        }

        private void btnAction_Click(Object sender, System.Windows.RoutedEventArgs e)
        {
            DataLayer.EfClasses.DraraLixDbContext db = null;
            DataLayer.DataClasses.Command command = null;
            try
            {
                // The wait cursor covers the database work. The finally block restores the arrow
                // on every exit path, including the early return when no action is set.
                Cursor = System.Windows.Input.Cursors.Wait;
                // Reading Action may itself query the database the first time.
                if (this.Action == null)
                {
                    return;
                }

                using (db = new DataLayer.EfClasses.DraraLixDbContext())
                {
                    // Records a command stamped with local time, with the action's id text as its
                    // only parameter.
                    command = new DataLayer.DataClasses.Command
                    {
                        Timestamp = DateTime.Now,
                        ExecuteCommand = "EXECUTE-ACTION",
                        Param1 = this.Action.Id
                    };
                    db.Commands.Add(command);

                    // The row is written before the context is disposed; a failure here is logged
                    // and rethrown to the caller of the click.
                    db.SaveChanges();
                }
            }
            catch (Exception ex)
            {
                ExceptionLogger.WriteException(ex, this, sender, e, db, command);
                throw;
            }
            finally
            {
                Cursor = System.Windows.Input.Cursors.Arrow;
            }
        }

        public override void LocationChanged()
        {
            try
            {
                // Copies the canvas position back into the record after the control has been
                // moved, truncating fractional pixels to integers.
                _pushButton.XPos = (Int32)System.Windows.Controls.Canvas.GetLeft(this);
                _pushButton.YPos = (Int32)System.Windows.Controls.Canvas.GetTop(this);
            }
            catch (Exception ex)
            {
                ExceptionLogger.WriteException(ex, this);
                throw;
            }
        }

        public override void SetCanvasLocation()
        {
            try
            {
                // The reverse of LocationChanged: places the control on the canvas at the stored
                // coordinates.
                Canvas.SetLeft(this, _pushButton.XPos);
                Canvas.SetTop(this, _pushButton.YPos);
            }
            catch (Exception ex)
            {
                ExceptionLogger.WriteException(ex, this);
                throw;
            }
        }

        public void Start()
        {
            try
            {
                // Re-enables the button so that clicks can issue commands.
                this.btnAction.IsEnabled = true;
            }
            catch (Exception ex)
            {
                ExceptionLogger.WriteException(ex, this);
                throw;
            }
        }

        #region Private Methods

        /// <summary>
        /// Applies the record's values to the visual only and never writes back to the record.
        /// Z-order is applied only here. A colour string that fails to parse leaves the button's
        /// existing brush in place rather than clearing it.
        /// </summary>
        private void Build()
        {
            Object c = null;
            try
            {
                btnAction.Content = _pushButton.Text;
                this.SetValue(System.Windows.Controls.Panel.ZIndexProperty, _pushButton.ZIndex);
                btnAction.FontFamily = _pushButton.FontName.ToFontFamily();
                btnAction.FontSize = _pushButton.TextSize;
                c = _pushButton.Color.TryParseWindowsMediaColor();
                if (c != null)
                {
                    _Color = (Color) c;
                    btnAction.Background = new SolidColorBrush(_Color);
                }

                c = _pushButton.TextColor.TryParseWindowsMediaColor();
                if (c != null)
                {
                    _TextColor = (Color) c;
                    btnAction.Foreground = new SolidColorBrush(_TextColor);
                }
                // The stored angle is passed to Rotate as it is.
                this.Rotate(_pushButton.Angle);

                LabelVisible = true;
            }
            catch (Exception ex)
            {
                ExceptionLogger.WriteException(ex, this, c);
                throw;
            }
        }

        #endregion
    }
}
