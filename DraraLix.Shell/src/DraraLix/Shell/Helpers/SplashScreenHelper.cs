/*
 * Keeps one static reference to the splash window and offers static calls to activate it, update
 * its status text and close it. Callers set SplashScreen first; the public methods return without
 * effect while it is null. When the caller is not on the window's dispatcher thread, Hide and
 * ShowText start a new STA thread that marshals the work onto the dispatcher with Invoke, so the
 * caller does not wait; on the owning thread they act directly. ShowText writes through the
 * window's DataContext, which must be a SplashViewModel. Exceptions are logged and rethrown.
 */
using System;
using System.Windows.Threading;
using System.Threading;
using DraraLix.Common.Logging;

namespace DraraLix.Shell.Helpers
{
    /// <summary>
    /// This class handles the application's splashscreen
    /// </summary>
    sealed class SplashScreenHelper
    {
        // A single... splash screen!
        private static Views.Splash SplashScreenValue;
        

        /// <summary>
        /// Get or set the splash screen to use.
        /// </summary>
        public static Views.Splash SplashScreen
        {
            get 
            {
                try
                {
                    return SplashScreenValue;
                }
                catch (Exception ex)
                {
                    Logger.LogException(ex);
                    throw;
                }
                
            }

            // Assigning replaces the window every other member works on; assigning null turns
            // Show, Hide and ShowText into no-ops.
            set 
            {
                try
                {
                SplashScreenValue = value;
                }
                catch (Exception ex)
                {
                    Logger.LogException(ex, value);
                    throw;
                }
            }
        }

        /// <summary>
        /// Show the splash screen
        /// </summary>
        public static void Show()
        {
            try
            {
                // Activate brings the window to the foreground and is called directly, without the
                // dispatcher check that Hide and ShowText make.
                if (SplashScreen != null)
                {
                    // Show it
                    SplashScreen.Activate();
                }
            }
            catch (Exception ex)
            {
                Logger.LogException(ex);
                throw;
            }
        }

        /// <summary>
        /// Hide the Splash Screen
        /// </summary>
        public static void Hide()
        {
            Thread runCommandThread = null;
            try
            {
                if (SplashScreen == null)
                {
                    return;
                }


                // CheckAccess is true only on the thread that owns the window's dispatcher, and a
                // WPF window may be closed only from that thread.
                if (!SplashScreen.Dispatcher.CheckAccess())
                {
                    // From another thread the close goes to CloseSplashScreen on a fresh thread,
                    // so Hide returns at once instead of waiting for the dispatcher and the
                    // two-second delay there.
                    ThreadStart waitAndDoSomethingDelegate = new ThreadStart(CloseSplashScreen);
                    runCommandThread = new Thread(waitAndDoSomethingDelegate);
                    // The apartment state has to be set before Start, since SetApartmentState
                    // cannot change a thread that is already running.
                    runCommandThread.SetApartmentState(ApartmentState.STA);
                    runCommandThread.Start();
                }
                else
                {
                    SplashScreen.Close();
                }
            }
            catch (Exception ex)
            {
                Logger.LogException(ex, runCommandThread);
                throw;
            }
        }

        /// <summary>
        /// Created on the first CloseSplashScreen call and reused on later ones; it holds the
        /// action that waits and then closes the window.
        /// </summary>
        static Action SetTextAction = null;
        /// <summary>
        /// Set the splash screen's status text
        /// </summary>
        /// <param name="text"></param>
        public static void ShowText(string text)
        {
            Thread runCommandThread = null;
            try
            {

                if (SplashScreen == null)
                {
                    return;
                }

                // Update the text in the splash screen UI
                if (!(SplashScreen.Dispatcher.CheckAccess()))
                {
                    // The worker thread captures text and makes two synchronous Invoke calls on
                    // the splash dispatcher, so the worker, not the caller, blocks until they run.
                    ThreadStart waitAndDoSomethingDelegate = delegate
                                                                 {
                                                                     try
                                                                     {
                                                                         // Setting SplashScreenText at Normal priority raises
                                                                         // PropertyChanged, so the bound text in the window
                                                                         // refreshes.
                                                                         SplashScreen.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(() =>
                                                                         {
                                                                             try
                                                                             {
                                                                                 ((ViewModels.SplashViewModel)SplashScreen.DataContext).SplashScreenText = text;
                                                                             }
                                                                             catch (Exception ex)
                                                                             {
                                                                                 Logger.LogException(ex, text);
                                                                                 throw;
                                                                             }
                                                                         }));

                                                                         // This empty action is queued at ApplicationIdle,
                                                                         // which is below Render, so Invoke returns only
                                                                         // after the dispatcher has finished the layout and
                                                                         // render work for the new text.
                                                                         SplashScreen.Dispatcher.Invoke(DispatcherPriority.ApplicationIdle, new Action(() =>
                                                                         {
                                                                             try
                                                                             {
                                                                             }
                                                                             catch (Exception ex)
                                                                             {
                                                                                 Logger.LogException(ex);
                                                                                 throw;
                                                                             }

                                                                         }));
                                                                     }
                                                                     catch (Exception ex)
                                                                     {
                                                                         Logger.LogException(ex, text);
                                                                         throw;
                                                                     }
                                                                 };
                    runCommandThread = new Thread(waitAndDoSomethingDelegate);
                    runCommandThread.SetApartmentState(ApartmentState.STA);
                    runCommandThread.Start();

                }
                else
                {
                     ((ViewModels.SplashViewModel)SplashScreen.DataContext).SplashScreenText = text;
                }
            }
            catch (Exception ex)
            {
                Logger.LogException(ex, text, runCommandThread);
                throw;
            }
        }

        /// <summary>
        /// Close the splash screen
        /// </summary>
        private static void CloseSplashScreen()
        {
            try
            {
                // Runs on the worker thread started by Hide, which has already returned early when
                // SplashScreen was null, so the window is reached here only through its
                // dispatcher.
                System.Windows.Threading.Dispatcher thedisp = SplashScreen.Dispatcher;
                DispatcherPriority priority = DispatcherPriority.Normal;
                if (SetTextAction == null) SetTextAction = new Action(() =>
                                                                          {
                                                                              try
                                                                              {
                                                                                  // The sleep runs inside the dispatcher callback, so
                                                                                  // the splash window's UI thread is blocked for two
                                                                                  // seconds, with the window still showing, before
                                                                                  // Close.
                                                                                  System.Threading.Thread.Sleep(2000);
                                                                                  SplashScreen.Close();
                                                                              }
                                                                              catch (Exception ex)
                                                                              {
                                                                                  Logger.LogException(ex);
                                                                                  throw;
                                                                              }
                                                                          });
                // Invoke is synchronous, so the worker thread waits until the sleep and the close
                // have finished on the dispatcher thread.
                thedisp.Invoke(priority, SetTextAction);
            }
            catch (Exception ex)
            {
                Logger.LogException(ex);
                throw;
            }
        }
    }

}
