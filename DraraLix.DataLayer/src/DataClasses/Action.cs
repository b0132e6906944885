using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DraraLix.DataLayer.DataClasses
{
    /// <summary>
    /// An action: a named list of lines (e-mail, Modbus TCP, Modbus RTU, Smartcontrol) that the
    /// service carries out when the action is executed.
    /// </summary>
    public partial class Action : BaseDataClass
    {
        #region [ Members ]
        private int _id;
        private string _name;
        private bool _enabled;
        private bool _alwaysAccept;
        #endregion

        #region [ Constructor ]
        public Action()
        {
            ActionLines = new ObservableCollection<ActionLine>();
        }
        #endregion

        #region [ Properties ]
        [Key]
        public virtual int Id
        {
            get { return _id; }
            set { SetProperty(ref _id, value); }
        }

        [StringLength(100)]
        public virtual string Name
        {
            get { return _name; }
            set { SetProperty(ref _name, value); }
        }

        public virtual bool Enabled
        {
            get { return _enabled; }
            set { SetProperty(ref _enabled, value); }
        }

        public virtual bool AlwaysAccept
        {
            get { return _alwaysAccept; }
            set { SetProperty(ref _alwaysAccept, value); }
        }

        public virtual ObservableCollection<ActionLine> ActionLines { get; set; }
        #endregion

        #region [ Methods ]
        /// <summary>
        /// True for an action that has not been saved yet (the database gives it its Id).
        /// </summary>
        public bool HasChanges()
        {
            return Id == 0;
        }

        public override string ToString()
        {
            return _name;
        }
        #endregion
    }
}
