using System;
using System.ComponentModel.DataAnnotations;

namespace DraraLix.DataLayer.DataClasses
{
    /// <summary>
    /// Represents a configuration parameter.
    /// </summary>
    public partial class Parameter : BaseDataClass
    {
        #region [ Members ]

        // Fields
        private string m_name;
        private string m_description;
        private string m_value;
        private string m_lastEditor;
        private DateTime m_lastEditDate;

        #endregion

        #region [ Constructors ]

        /// <summary>
        /// Initializes a new instance of the <see cref="Parameter"/> class.
        /// </summary>
        public Parameter() { }
        #endregion


        #region [ Properties ]

        /// <summary>
        /// Gets or sets the parameter name.
        /// </summary>
        [StringLength(50)]
        public virtual string Name
        {
            get
            {
                return m_name;
            }
            set
            {
                SetProperty(ref m_name, value);
            }
        }

        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        [StringLength(250)]
        public virtual string Description
        {
            get
            {
                return m_description;
            }
            set
            {
                SetProperty(ref m_description, value);
            }
        }

        /// <summary>
        /// Gets or sets the parameter value.
        /// </summary>
        [StringLength(250)]
        public virtual string Value
        {
            get
            {
                return m_value;
            }
            set
            {
                // The value is passed through ToNonNullString before storing, so a null assigned
                // here is not kept as given.
                SetProperty(ref m_value, value.ToNonNullString());
            }
        }

        /// <summary>
        /// Gets or sets the person who made the last edit of the parameter.
        /// </summary>
        public virtual string LastEditor
        {
            get
            {
                return m_lastEditor;
            }
            set
            {
                // LastEditor and LastEditDate are assigned directly, without SetProperty, so
                // changing them raises no change notification.
                m_lastEditor = value;
            }
        }

        /// <summary>
        /// Gets or sets the date of the last edit.
        /// </summary>
        public virtual DateTime LastEditDate
        {
            get
            {
                return m_lastEditDate;
            }
            set
            {
                m_lastEditDate = value;
            }
        }

        #endregion

        #region [ Methods ]

        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        /// <returns>A string that represents the current object.</returns>
        public override string ToString()
        {
            // Returns the bare name, so a parameter without a name yields null here.
            return m_name;
        }

        /// <summary>
        /// Gets the validation error message for the specified entity property.
        /// </summary>
        /// <returns>The validation error message for the entity property, if any; otherwise, <see langword="null"/>.</returns>
        public override string this[string columnName]
        {
            get
            {
                string msg = null;

                // Only Name is validated; other columns always return null.
                switch (columnName)
                {
                    case nameof(Name):
                        // IsNullOrWhiteSpace is called as an extension on Name, so a name of only
                        // spaces is reported as missing just like an empty one.
                        if (Name.IsNullOrWhiteSpace())
                            msg = Resources.ModuleStrings.parameterValidateName1;

                        break;
                }

                // Unlike the screen elements, this class keeps no error set and raises no Error
                // notification; only IsValid is refreshed.
                RaisePropertyChanged(() => IsValid);

                return msg;
            }
        }

        #endregion
    }
}
