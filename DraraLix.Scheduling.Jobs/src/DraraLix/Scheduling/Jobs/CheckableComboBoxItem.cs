namespace DraraLix.Scheduling.Jobs
{
    /// <summary>
    /// An entry of the Schedule view's month combo boxes.
    /// </summary>
    public class CheckableComboBoxItem
    {
        public string DisplayText { get; set; }
        public int ID { get; set; }
        public bool IsChecked { get; set; }
    }
}
