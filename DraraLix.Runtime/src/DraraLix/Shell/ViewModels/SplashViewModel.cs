/*
 * Holds the splash screen's status text, which starts as a fixed loading message, and raises
 * PropertyChanged whenever the text is set so bound views refresh.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

using Microsoft.Practices.Prism.Commands;

namespace DraraLix.Shell.ViewModels
{
    public class SplashViewModel : INotifyPropertyChanged
    {
        private string _splashScreenText = "Reading data source...";
        public string SplashScreenText
        {
            get
            {
                return _splashScreenText;
            }
            set
            {
                _splashScreenText = value;
                // CallerMemberName fills in "SplashScreenText" as the property name.
                NotifyPropertyChanged();
            }
        }
        public DelegateCommand CloseCommand { get; private set; }

        public SplashViewModel()
        {
            CloseCommand = new DelegateCommand(Close);
        }

        private void Close()
        {
            
        }

        private void refreshTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void NotifyPropertyChanged([CallerMemberName]string propertyName = null)
        {
            // With no subscribers, nothing is raised.
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

    }
}
