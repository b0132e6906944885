/*
 * Walks a sequence of report objects and relocalizes the TextObjects among them; everything else
 * is ignored. A name containing the marker is stripped of it and used as a resource key. The
 * looked-up string replaces the object's text only when it is non-empty.
 */
using FastReport;
using DraraLix.Resources;
using System.Collections;

namespace DraraLix.Scheduling.Jobs.Helpers
{
    public class Translator
    {
        #region Methods

        public static void TranslateReportObjects(IEnumerable reportObject)
        {
            foreach (object item in reportObject)
            {
                TextObject textObject = item as TextObject;

                if (textObject != null)
                {
                    if (textObject.Name.Contains("NAME_MARKER"))
                    {
                        string ls_name = textObject.Name.Replace("NAME_MARKER", "");

                        // The test is on the start of the name, but the last two characters are
                        // what get cut: "SUFFIX_MARKERTitle01" becomes "SUFFIX_MARKERTitle".
                        if (ls_name.StartsWith("SUFFIX_MARKER"))
                            ls_name = ls_name.Substring(0, ls_name.Length - 2);

                        string ls_text = DraraLix.Resources.Resources.ReportStrings.ResourceManager.GetString(ls_name);

                        // A missing or empty resource leaves the report's designed text in place.
                        if (!string.IsNullOrEmpty(ls_text))
                            textObject.Text = ls_text;
                    }
                }
            }
        }
        #endregion
    }
}
