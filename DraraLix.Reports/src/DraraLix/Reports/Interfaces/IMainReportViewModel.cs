namespace DraraLix.Reports.Interfaces
{
    /**************************************************:
     * @Description - Public interface of the MAIN_REPORTS view model (MainReportViewModel),
     *                shared by the reports dialog manager and the report designer window.
     *************************************************/
    public interface IMainReportViewModel
    {
        bool HasErrors { get; }

        string ErrorMessage { get; }

        bool IsBusy { get; set; }

        /// <summary>
        /// Selects the stored report with this title and version (the newest version when empty).
        /// </summary>
        void SetCurrentReport(string reportTitle, string reportVersion);
    }
}
