/*
 * Defines a SCADA screen switch control that builds its visuals from XAML and overrides mouse-down
 * and mouse-move so the inherited handling for those events does not run.
 */
namespace DraraLix.Scada.Controls
{
    #region Using
    using System.Windows.Input;
    using DraraLix.DataLayer.DataClasses;
    #endregion

    /// <summary>
    /// Interaction logic for SwitchOnOff.xaml
    /// </summary>
    public partial class SwitchOnOff : ScadaControl {
        #region Public Constructors

        public SwitchOnOff(ScreenSwitch switchOnOff, bool isDesignTime) {
            // Builds the visual tree from the XAML; this must run before any element named in the
            // markup is used.
            InitializeComponent();
        }

        #endregion Public Constructors

        #region NON-UI Functions

        /// <summary>
        /// Because base.OnMouseDown is not called, ScadaControl's inherited mouse-down logic is
        /// skipped for this control.
        /// </summary>
        protected override void OnMouseDown(MouseButtonEventArgs e) {
        }

        /// <summary>
        /// Like the mouse-down override, this skips the base class's mouse-move logic.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e) {
        }

        #endregion NON-UI Functions
	}

}
