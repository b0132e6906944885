/*
 * A styled message dialog built on the Infragistics XamDialogWindow. Setting DialogType picks one
 * of four style keys, which resolve from a dictionary merged in by the constructor. The same
 * method also finds the five template buttons and wires them once. A button press records a
 * Windows Forms DialogResult, hides the window, and then passes that result to an optional
 * callback. ApplyDialogStyle runs on every DialogType assignment and on every template
 * application.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Infragistics.Controls.Interactions;
using System.Windows.Controls.Primitives;


namespace DraraLix.Resources.Classes
{
    public partial class DraraLixMessageWindow : Infragistics.Controls.Interactions.XamDialogWindow
    {
        /// <summary>
        /// The default is 0, which is Success, the first enum member. So a window whose DialogType
        /// is never set still gets the mmDraraLixSuccess style when its template is applied.
        /// </summary>
        private DialogType _dialogType;
        public DialogType DialogType
        {
            get { return _dialogType; }
            // Every assignment, even of the same value, reruns ApplyDialogStyle. That call swaps
            // the style and searches the template for any buttons not yet found.
            set { _dialogType = value; ApplyDialogStyle(); }
        }
        /// <summary>
        /// Cached template buttons. Each stays null until FindName finds a Button with that name.
        /// Once set, a button is never searched for again, so its Click handler is added only once
        /// even though ApplyDialogStyle runs many times.
        /// </summary>
        private Button _btnOk;
        private Button _btnYes;
        private Button _btnNo;
        private Button _btnCancel;
        private Button _btnTryAgain;

        public override void OnApplyTemplate()
        {
            try
            {
                // The base call comes first so the template is in place when ApplyDialogStyle
                // searches it by name.
                base.OnApplyTemplate();
                ApplyDialogStyle();
            }
            catch(Exception)
            {
                throw;
            }
        }
        private void ApplyDialogStyle()
        {
            try
            { 
            // SetResourceReference makes a dynamic reference. The key resolves against the
            // resources in scope, including the merged dictionary, and resolves again if that
            // resource changes. An unmatched value leaves the current style as it is.
            switch (this._dialogType)
            {
                case DialogType.Success:
                        this.SetResourceReference(Control.StyleProperty, "mmDraraLixSuccess");
                    break;
                case DialogType.Warning:
                        this.SetResourceReference(Control.StyleProperty, "mmDraraLixWarning");
                    break;
                case DialogType.Error:
                        this.SetResourceReference(Control.StyleProperty, "mmDraraLixError");
                    break;
                case DialogType.Question:
                        this.SetResourceReference(Control.StyleProperty, "mmDraraLixQuestion");
                    break;
                default:
                    break;
            }

            // FindName returns null when no element has that name, and the as cast gives null for
            // a non-Button. So a template may leave out any of the five buttons, and a later call
            // retries the lookup.
            if (this._btnOk == null)
            {
                this._btnOk = this.Template.FindName("btnOk", this) as Button;
                if (this._btnOk != null)
                    this._btnOk.Click += new RoutedEventHandler(btnOk_Click);
            }
            if (this._btnYes == null)
            {
                this._btnYes = this.Template.FindName("btnYes", this) as Button;
                if (this._btnYes != null)
                    this._btnYes.Click += new RoutedEventHandler(btnYes_Click);
            }
            if (this._btnNo == null)
            {
                this._btnNo = this.Template.FindName("btnNo", this) as Button;
                if (this._btnNo != null)
                    this._btnNo.Click += new RoutedEventHandler(btnNo_Click);
            }
            if (this._btnCancel == null)
            {
                this._btnCancel = this.Template.FindName("btnCancel", this) as Button;
                if (this._btnCancel != null)
                    this._btnCancel.Click += new RoutedEventHandler(btnCancel_Click);
            }
            if (this._btnTryAgain == null)
            {
                this._btnTryAgain = this.Template.FindName("btnTryAgain", this) as Button;
                if (this._btnTryAgain != null)
                    this._btnTryAgain.Click += new RoutedEventHandler(btnTryAgain_Click);
            }
            }
            catch(Exception)
            {
                throw;
            }
        }
       


        /// <summary>
        /// The handlers take EventArgs, which RoutedEventHandler accepts because RoutedEventArgs
        /// derives from EventArgs. All five handlers follow the same order: store the result,
        /// collapse the window, set its state to Hidden, then invoke CallBack with that result. The
        /// callback can therefore read DialogResult and finds the window already hidden.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            try
            {
                this.DialogResult = System.Windows.Forms.DialogResult.OK;
                this.SetValue(UIElement.VisibilityProperty, Visibility.Collapsed);
                this.SetValue(XamDialogWindow.WindowStateProperty, Infragistics.Controls.Interactions.WindowState.Hidden);
                if (this.CallBack != null)
                {
                    this.CallBack(System.Windows.Forms.DialogResult.OK);
                }
            }
            catch(Exception)
            {
                throw;
            }
        }

        private void btnYes_Click(object sender, EventArgs e)
        {
            try
            {
                this.DialogResult = System.Windows.Forms.DialogResult.Yes;
                this.SetValue(UIElement.VisibilityProperty, Visibility.Collapsed);
                this.SetValue(XamDialogWindow.WindowStateProperty, Infragistics.Controls.Interactions.WindowState.Hidden);
                if (this.CallBack != null)
                {
                    this.CallBack(System.Windows.Forms.DialogResult.Yes);
                }
            }
            catch(Exception)
            {
                throw;
            }
        }

        private void btnNo_Click(object sender, EventArgs e)
        {
            try
            {
                this.DialogResult = System.Windows.Forms.DialogResult.No;
                this.SetValue(UIElement.VisibilityProperty, Visibility.Collapsed);
                this.SetValue(XamDialogWindow.WindowStateProperty, Infragistics.Controls.Interactions.WindowState.Hidden);
                if (this.CallBack != null)
                {
                    this.CallBack(System.Windows.Forms.DialogResult.No);
                }
            }
            catch(Exception)
            {
                throw;
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            try
            {
                this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
                this.SetValue(UIElement.VisibilityProperty, Visibility.Collapsed);
                this.SetValue(XamDialogWindow.WindowStateProperty, Infragistics.Controls.Interactions.WindowState.Hidden);
                if (this.CallBack != null)
                {
                    this.CallBack(System.Windows.Forms.DialogResult.Cancel);
                }
            }
            catch(Exception)
            {
                throw;
            }
        }

        private void btnTryAgain_Click(object sender, EventArgs e)
        {
            try
            {
                // Try Again maps to DialogResult.Retry. Each of the other buttons maps to the
                // result of the same name.
                this.DialogResult = System.Windows.Forms.DialogResult.Retry;
                this.SetValue(UIElement.VisibilityProperty, Visibility.Collapsed);
                this.SetValue(XamDialogWindow.WindowStateProperty, Infragistics.Controls.Interactions.WindowState.Hidden);
                if (this.CallBack != null)
                {
                    this.CallBack(System.Windows.Forms.DialogResult.Retry);
                }
            }
            catch(Exception)
            {
                throw;
            }
        }

        public DraraLixMessageWindow()
            : base()
        {
            this.SetValue(System.ComponentModel.DesignerProperties.IsInDesignModeProperty, true);
            // The styles ApplyDialogStyle looks up by key.
            this.Resources.MergedDictionaries.Add(new ResourceDictionary { Source = new Uri("/DraraLix.Resources;component/src/Styles/DraraLixMessageWindow.xaml", UriKind.Relative) });
        }

        private System.Windows.Forms.DialogResult _DialogResult;

        /// <summary>
        /// Plain storage with no change notification. The button handlers write it before the
        /// callback runs.
        /// </summary>
        public System.Windows.Forms.DialogResult DialogResult
        {
            get { return _DialogResult; }
            set { _DialogResult = value; }
        }
        private Action<System.Windows.Forms.DialogResult> _CallBack;

        /// <summary>
        /// Optional. When no CallBack is set, a button press only records the result and hides the
        /// window.
        /// </summary>
        public Action<System.Windows.Forms.DialogResult> CallBack
        {
            get { return _CallBack; }
            set { _CallBack = value; }
        }
    }

    /// <summary>
    /// Each value selects one style key in ApplyDialogStyle.
    /// </summary>
    public enum DialogType
    {
        Success,
        Warning,
        Error,
        Question
    }
}
