using System.Windows;
using System.Windows.Threading;
using Microsoft.Practices.Prism.PubSubEvents;
using Microsoft.Practices.Unity;
using DraraLix.Common.Events;
using DraraLix.Shell.Helpers;
using DraraLix.Shell.Views;

namespace DraraLix.Shell
{
    /// <summary>
    /// The client's start: shows the splash screen, runs the bootstrapper and shows the shell it creates.
    /// </summary>
    public partial class App : Application
    {
        private Bootstrapper _bootstrapper;

        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);

            Splash splash = new Splash();
            SplashScreenHelper.SplashScreen = splash;
            splash.Show();

            _bootstrapper = new Bootstrapper();
            Shell shell = _bootstrapper.Run();
            // Without a registered licence user the shell has shut the application down and left
            // itself uninitialised; it is then not shown.
            if (shell == null)
                return;

            MainWindow = shell;
            shell.Show();
            SplashScreenHelper.Show();
        }

        /// <summary>
        /// An exception that no handler caught is shown in the shell's error message, once the shell
        /// is up; before that it ends the application.
        /// </summary>
        private void App_OnDispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            e.Exception.LogException(this);
            if (MainWindow is Shell && UnityHelpers.DratavioShell != null)
            {
                UnityHelpers.DratavioShell.Resolve<IEventAggregator>().GetEvent<RaiseErrorException>().Publish(e.Exception);
                e.Handled = true;
            }
        }
    }
}
