using System;
using System.Diagnostics;
using System.Linq;
using System.Runtime.CompilerServices;

namespace DraraLix.Scheduling.Jobs.Helpers
{
    /// <summary>
    /// Reports an error of the scheduling system: always to the trace, and in a message box where a
    /// WPF client runs (the scheduler service runs the jobs without one).
    /// </summary>
    public static class MessageHelper
    {
        public static void ShowExecutionSystemError(Exception ex)
        {
            Trace.TraceError(ex.ToString());
            if (AppDomain.CurrentDomain.GetAssemblies().Any(a => a.GetName().Name == "PresentationFramework"))
                ShowMessageBox(ex);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void ShowMessageBox(Exception ex)
        {
            if (System.Windows.Application.Current != null)
                System.Windows.MessageBox.Show(ex.Message, Resources.ModuleStrings.messageTitleError,
                    System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
        }
    }
}
