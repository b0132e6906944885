using System.Windows;
using DraraLix.Shell.Helpers;
using DraraLix.Shell.Views;

namespace DraraLix.Runtime
{
    /// <summary>
    /// The runtime's start: shows the splash screen while the bootstrapper builds the window and loads
    /// the SCADA module, then shows the window and closes the splash screen.
    /// </summary>
    public partial class App : Application
    {
        private Bootstrapper _bootstrapper;

        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);

            // The splash screen registers itself with the helper.
            new Splash();
            SplashScreenHelper.Show();

            _bootstrapper = new Bootstrapper();
            Shell shell = _bootstrapper.Run();
            // Without a database the window has shut the application down and is not shown.
            if (shell != null)
            {
                MainWindow = shell;
                shell.Show();
            }
            SplashScreenHelper.Hide();
        }

        /// <summary>
        /// Whether error messages show each inner exception with its details: in a debug build.
        /// </summary>
        public static bool ShowErrorMessageDetailed()
        {
#if DEBUG
            return true;
#else
            return false;
#endif
        }
    }
}
