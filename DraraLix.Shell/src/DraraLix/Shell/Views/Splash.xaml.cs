/*
 * A splash screen that plays a media file when it exists, starting four seconds in, and starts an
 * 18.5-second timer at the same moment. The timer, the end of the video or a left click all lead
 * to CloseSplashScreen. It marshals onto the UI thread, unhooks MediaEnded, stops the timer, hides
 * the window from the taskbar, brings the main window forward and hides the splash. When the file
 * is missing, neither playback nor the timer starts.
 */
using System;
using System.IO;
using System.Timers;
using System.Windows;
using System.Windows.Input;
using DraraLix.Shell.ViewModels;

namespace DraraLix.Shell.Views
{
	/// <summary>
	/// Interaction logic for Splash.xaml
	/// </summary>
	public partial class Splash
	{
		#region Private Members

		private readonly SplashViewModel _vm = new SplashViewModel();
		private Timer _timer;

		#endregion

		#region Public Constructors

		public Splash()
		{
			InitializeComponent();

			this.DataContext = this._vm;

			// System.Timers.Timer raises Elapsed on a pool thread, which is why CloseSplashScreen
			// goes through Dispatcher.Invoke; 18500 ms is 18.5 s.
			this._timer = new Timer(18500);
			this._timer.Elapsed += this._timer_Elapsed;

			this.ShowVideo();
		}
		#endregion

		#region EventHandlers

		void _timer_Elapsed(object sender, ElapsedEventArgs e)
		{
			try
			{
				this._timer.Stop();
				this.CloseSplashScreen();
			}
			catch (Exception ex)
			{
				ex.LogException(this, sender, e);
				throw;
			}
		}
		#endregion

		#region Private Methods

		private void ShowVideo()
		{
            string fileLocation = null;
			try
			{
	            fileLocation = Path.Combine(Environment.CurrentDirectory, "media\\DORBELIACollect_Alarm.mp4");
	            if (File.Exists(fileLocation))
	            {
		            this.bgvideo.Source = new Uri(fileLocation, UriKind.Absolute);
		            // The first four seconds are skipped, so the timer closes the splash at most
		            // at the 22.5-second mark of the clip.
		            this.bgvideo.Position = new TimeSpan(0, 0, 0, 4);
		            this.bgvideo.Volume = 1;
		            this.bgvideo.Play();
		            this._timer.Start();
	            }
			}
			catch (Exception ex)
			{
			    ex.LogException(this, fileLocation);
				throw;
			}
		}
		#endregion

		#region Drag ans Exit


		private void bgvideo_MediaEnded(object sender, RoutedEventArgs e)
		{
			try
			{
				this.CloseSplashScreen();
			}
			catch (Exception ex)
			{
				ex.LogException(this, sender, e);
				throw;
			}
		}

		private void UIElement_OnMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			try
			{
				this.CloseSplashScreen();
			}
			catch (Exception ex)
			{
				ex.LogException(this, sender, e);
				throw;
			}
		}


		private void CloseSplashScreen()
		{
			try
			{
				this.Dispatcher.Invoke(
					() =>
					{
						// Unhooking keeps a video ending after a timer or click close from running
						// the close again.
						this.bgvideo.MediaEnded -= new RoutedEventHandler(this.bgvideo_MediaEnded);
						this._timer.Stop();
						this.ShowInTaskbar = false;
					});

				App.Current.Dispatcher.Invoke(
					() =>
					{
                        if (App.Current.MainWindow != null)
                        {
                            // Setting Topmost to true and then false raises the main window above
                            // others without leaving it pinned.
                            App.Current.MainWindow.Topmost = true;
                            App.Current.MainWindow.Topmost = false;
                        }
					});

				this.Dispatcher.Invoke(Helpers.SplashScreenHelper.Hide);
			}
			catch (Exception ex)
			{
				ex.LogException(this);
				throw;
			}
		}
		#endregion
	}
}
