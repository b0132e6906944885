/*
 * Persists grid settings by file name; load and save take the grid by ref, letting an
 * implementation replace the caller's reference.
 */
using System.Windows;

namespace DraraLix.Common.Interfaces
{
    public interface IPersistanceHelper
    {
        void LoadGridSettings(ref DependencyObject gridObject, string settingsFile);
        void ResetGridSettings(string settingsFile);
        void SaveGridSettings(ref DependencyObject gridObject, string settingsFile);
    }
}
