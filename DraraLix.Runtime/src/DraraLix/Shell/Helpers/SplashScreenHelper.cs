/*
 * Keeps one static reference to the splash window, which the window sets on construction, and lets
 * other code show it, close it or change its status text. Hide and ShowText return without effect
 * while no window is registered. When they are called from a thread other than the splash window's
 * dispatcher thread, they start a new STA thread. That thread marshals the work onto the window's
 * dispatcher with a blocking Invoke, so the caller returns at once.
 */
using System;
using System.Threading;
using System.Windows;
using System.Windows.Threading;
using DraraLix.Shell.Views;
namespace DraraLix.Shell.Helpers
{
    internal sealed class SplashScreenHelper
    {
        static Splash _splashScreen;
        public static Splash SplashScreen
        {
            get
            {
                return _splashScreen;
            }
            set
            {
                _splashScreen = value;
            }
        }
        /// <summary>
        /// There is no dispatcher check here, so this must be called on the splash window's own
        /// thread.
        /// </summary>
        public static void Show()
        {
            if (SplashScreen != null)
            {
                SplashScreen.Show();
            }
        }
        public static void Hide()
        {
            if (SplashScreen == null) return;
            // On the window's own thread the splash closes immediately, with no delay.
            if (SplashScreen.Dispatcher.CheckAccess())
            {
                SplashScreen.Close();
            }
            else
            {
                ThreadStart starter = new ThreadStart(() =>
                {
                    Dispatcher dispatcher = SplashScreen.Dispatcher;
                    dispatcher.Invoke(DispatcherPriority.Normal, (Action) delegate {
                        // The two-second sleep runs inside the dispatcher call, so the splash
                        // window's thread is blocked for that time before the window closes.
                        Thread.Sleep(2000);
                        SplashScreen.Close();
                    });
                });

                Thread thread = new Thread(starter);

                thread.SetApartmentState(ApartmentState.STA);
                thread.Start();
            }
        }

        public static void ShowText(string text)
        {
            ThreadStart starter = () =>
            {
                Dispatcher dispatcher = SplashScreen.Dispatcher;

                dispatcher.Invoke(DispatcherPriority.Normal, (Action) (()=>
                {
                    ((Shell.ViewModels.SplashViewModel)SplashScreen.DataContext).SplashScreenText = text;
                }));

                // This empty call at idle priority blocks the helper thread until the dispatcher
                // has handled all higher-priority work, including rendering the new text.
                dispatcher.Invoke(DispatcherPriority.ApplicationIdle, (Action) (() =>
                {
                    ;
                }));
            };

            // The delegate above is only built, not run, so this null check still comes before any
            // use of SplashScreen.
            if (SplashScreen == null) return;
            if (SplashScreen.Dispatcher.CheckAccess())
            {
                ((Shell.ViewModels.SplashViewModel)SplashScreen.DataContext).SplashScreenText = text;
            }
            else
            {
                Thread thread = new Thread(starter);
                thread.SetApartmentState(ApartmentState.STA);
                thread.Start();
            }
            
        }

    }
}
