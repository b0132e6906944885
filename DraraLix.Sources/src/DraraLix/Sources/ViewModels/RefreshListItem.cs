/*
 * Pairs a settable integer with a text label, and both start unassigned.
 */
namespace DraraLix.Sources.ViewModels
{
    public class RefreshListItem
    {
        private int? _value = null;
        private string _text;

        public RefreshListItem() { }

        public int Value
        {
            // An unassigned value reads back as zero, so callers never see null.
            get { return _value ?? 0; }
            set { _value = value; }
        }

        public string Text
        {
            get { return _text; }
            set { _text = value; }
        }
    }
}
