/*
 * Code-behind for the splash window, which binds to its own view model and registers itself with
 * the static splash helper. It can play a background video from Resources\Splash.mp4 next to the
 * executing assembly. The window closes when the video ends, on a left mouse click, or when the
 * timer started with playback elapses, whichever comes first, and every path goes through
 * CloseSplashScreen.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows;
using System.Timers;
using System.Threading;
using System.Windows.Threading;
using System.Windows.Input;

namespace DraraLix.Shell.Views
{
    /// <summary>
    /// Interaction logic for Splash.xaml
    /// </summary>
    public partial class Splash
    {
        private readonly Shell.ViewModels.SplashViewModel _vm = new Shell.ViewModels.SplashViewModel();
        private System.Timers.Timer _timer;

        public Splash()
        {
            InitializeComponent();
            DataContext = _vm;

            _timer = new System.Timers.Timer();
            // 18500 ms is 18.5 seconds. Elapsed fires on a thread-pool thread, which is why
            // CloseSplashScreen goes through Dispatcher.Invoke.
            _timer.Interval = 18500;
            _timer.Elapsed += new ElapsedEventHandler(_timer_Elapsed);

            // Each new Splash replaces any earlier one held by the helper.
            Shell.Helpers.SplashScreenHelper.SplashScreen = this;
        }

        void _timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            _timer.Stop();
            this.CloseSplashScreen();
        }

        /// <summary>
        /// If the file is missing, nothing plays and the timer is never enabled, so of the closing
        /// paths here only the mouse click remains.
        /// </summary>
        private void ShowVideo()
        {
            string videoPath = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location), "Resources\\Splash.mp4");
            if (File.Exists(videoPath))
                {
                    this.bgvideo.Source = new Uri(videoPath, UriKind.Absolute);
                    // Playback starts four seconds into the video.
                    bgvideo.Position = new TimeSpan(0, 0, 0, 4);
                    bgvideo.Opacity = 1;
                    bgvideo.Play();
                    _timer.Enabled = true;
                }
        }

        private void bgvideo_MediaEnded(object sender, RoutedEventArgs e)
        {
            CloseSplashScreen();
        }

        private void UIElement_OnMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            CloseSplashScreen();
        }

        private void CloseSplashScreen()
        {
            this.Dispatcher.Invoke((Action)(() =>
            {
                // Removing with a new delegate instance works because delegate equality compares
                // target and method, so a later MediaEnded does not close the window again.
                bgvideo.MediaEnded -= new RoutedEventHandler(bgvideo_MediaEnded);
                _timer.Stop(); 
                this.Topmost = false;
            })); 
            
            Application.Current.Dispatcher.Invoke((Action)(() =>
                {
                if(Application.Current.MainWindow!=null)
                {
                    // Setting Topmost to true and then back to false brings the main window to the
                    // front without leaving it always on top.
                    Application.Current.MainWindow.Topmost = true;
                    Application.Current.MainWindow.Topmost = false;
                }
            })); 
            
            // Hide runs on this window's thread here, so its CheckAccess check passes and the
            // splash closes at once, without the two-second delay.
            this.Dispatcher.Invoke((Action) (DraraLix.Shell.Helpers.SplashScreenHelper.Hide));
        }
    }
}
