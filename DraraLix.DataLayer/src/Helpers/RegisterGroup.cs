/*
 * Represents one named group of a device's registers and pushes its selection and interval down to
 * them. The constructor hooks the group's own PropertyChanged event, so change notifications
 * naming IsSelected or Interval rewrite the matching registers of the parent Device.
 */
using DraraLix.DataLayer.DataClasses;
using System.ComponentModel;
using System.Linq;

namespace DraraLix.DataLayer.Helpers
{
    public class RegisterGroup : BaseDataClass
    {
        private string _group;
        private int _interval;
        private int _count;
        private readonly Device _parent;
        private bool _isSelected;

        /// <summary>
        /// parent must not be null: the handler reads _parent.Registers on the first IsSelected or
        /// Interval notification.
        /// </summary>
        public RegisterGroup(Device parent)
        {
            _parent = parent;
            this.PropertyChanged += RegisterGroup_PropertyChanged;
        }

        public string Tag { get; set; }

        /// <summary>
        /// True when none of the group's registers is active yet, so the group can be taken.
        /// </summary>
        public bool EnableGroup { get; set; }

        public string Group
        {
            get { return _group; }
            set { SetProperty(ref _group, value, nameof(Group)); }
        }

        public int Interval
        {
            get { return _interval; }
            set { SetProperty(ref _interval, value, nameof(Interval)); }
        }

        public bool IsSelected
        {
            get { return _isSelected; }
            set { SetProperty(ref _isSelected, value, nameof(IsSelected)); }
        }

        public int Count
        {
            get { return _count; }
            set { SetProperty(ref _count, value, nameof(Count)); }
        }

        public override string this[string columnName]
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Registers match when their Group equals this Group exactly. Example: group "Power" with
        /// Interval 15 set to IsSelected = true gives every "Power" register IsSelected true and
        /// Interval 15; a later Interval of 60 changes only their Interval. Tag, Count and
        /// EnableGroup are never copied.
        /// </summary>
        private void RegisterGroup_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName.Equals(nameof(IsSelected)))
            {
                foreach (Register r in _parent.Registers.Where(r => r.Group.Equals(this.Group)))
                {
                    r.IsSelected = this.IsSelected;
                    r.Interval = this.Interval;
                }
            }

            if (e.PropertyName.Equals(nameof(Interval)))
            {
                foreach (Register r in _parent.Registers.Where(r => r.Group.Equals(this.Group)))
                {
                    r.Interval = this.Interval;
                }
            }
        }
    }
}
