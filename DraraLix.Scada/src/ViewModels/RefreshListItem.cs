/*
 * Pairs an integer value with its text for one list entry.
 */
namespace DraraLix.Scada.ViewModels
{
    public class RefreshListItem
    {
        public int Value { get; set; }
        public string Text { get; set; }
    }
}
