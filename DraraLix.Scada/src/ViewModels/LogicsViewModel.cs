using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace DraraLix.Scada.ViewModels
{
    /// <summary>
    /// The logic files chosen for the screens in the screen configuration and details views.
    /// </summary>
    public class LogicsViewModel
    {
        public LogicsViewModel()
        {
            LogicFiles = new ObservableCollection<string>();
        }

        public ObservableCollection<string> LogicFiles { get; private set; }

        /// <summary>Adds the files not yet in the list.</summary>
        public void AddLogicFiles(IEnumerable<string> fileNames)
        {
            foreach (string fileName in fileNames.Where(f => !LogicFiles.Contains(f)))
                LogicFiles.Add(fileName);
        }

        /// <summary>Removes the files from the list.</summary>
        public void RemovedLogicFiles(List<string> fileNames)
        {
            foreach (string fileName in fileNames)
                LogicFiles.Remove(fileName);
        }
    }
}
