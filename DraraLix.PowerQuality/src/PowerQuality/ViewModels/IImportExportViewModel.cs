/*
 * Declares what an import and export view binds to: a source, an import file name with a flag for
 * storing the Pqdif file, the list of Pqdif files, an export path, and commands to import, delete
 * and export.
 */
using Microsoft.Practices.Prism.Commands;
using DraraLix.DataLayer.DataClasses;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace DraraLix.PowerQuality.ViewModels
{
    public interface IImportExportViewModel
    {
        Source Source { get; set; }
        string ImportFile { get; set; }
        bool StorePqdifFile { get; set; }
        ObservableCollection<PqdifFile> PqdifFiles { get; }
        string ExportPath { get; set; }

        DelegateCommand OkCommand { get; }
        DelegateCommand ImportCommand { get; }
        DelegateCommand DeleteCommand { get; }
        DelegateCommand ExportCommand { get; }
        /// <summary>
        /// Selected items arrive as IList&lt;object&gt;, so each one must be cast before use.
        /// </summary>
        DelegateCommand<IList<object>> SelectedPqdifFilesChangedCommand { get; }

        bool HasErrors { get; }
        string ErrorMessage { get; }
        bool IsBusy { get; set; }
        bool RefreshNeeded { get; set; }
        event PropertyChangedEventHandler PropertyChanged;
    }
}
