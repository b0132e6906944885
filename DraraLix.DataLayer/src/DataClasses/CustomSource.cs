/*
 * Represents one custom-source record as a bindable object: the ids of its file, container and
 * data source plus its own Id, the instrument model name and number, a nullable instrument type,
 * last-edit details and a direct DataSource reference. Identifier and instrument setters go
 * through the base class's SetProperty, while the last-edit fields and DataSource are assigned
 * directly.
 */
using System;
using DraraLix.DataLayer.Helpers;

namespace DraraLix.DataLayer.DataClasses
{
    public class CustomSource : BaseDataClass
    {
        /// <summary>
        /// Sets nothing, so every field starts at its type's default: ids are 0, and the strings,
        /// InstrumentType and DataSource are null.
        /// </summary>
        public CustomSource()
        {
        }

        #region Properties

        private Guid _fileId;

        public virtual Guid FileId
        {
            get
            {
                return _fileId;
            }
            set
            {
                SetProperty(ref _fileId, value);
            }
        }

        private long _containerId;

        public virtual long ContainerId
        {
            get
            {
                return _containerId;
            }
            set
            {
                SetProperty(ref _containerId, value);
            }
        }

        /// <summary>
        /// DataSourceId and the DataSource reference below are set independently; nothing here
        /// keeps them in agreement, so after changing one the other still holds its old value.
        /// </summary>
        private long _dataSourceId;

        public virtual long DataSourceId
        {
            get
            {
                return _dataSourceId;
            }
            set
            {
                SetProperty(ref _dataSourceId, value);
            }
        }

        private long _id;

        public virtual long Id
        {
            get
            {
                return _id;
            }
            set
            {
                SetProperty(ref _id, value);
            }
        }

        private string _instrumentModelName;

        public virtual string InstrumentModelName
        {
            get
            {
                return _instrumentModelName;
            }
            set
            {
                SetProperty(ref _instrumentModelName, value);
            }
        }

        private string _instrumentModelNumber;

        public virtual string InstrumentModelNumber
        {
            get
            {
                return _instrumentModelNumber;
            }
            set
            {
                SetProperty(ref _instrumentModelNumber, value);
            }
        }

        private InstrumentType? _instrumentType;

        public virtual InstrumentType? InstrumentType
        {
            get
            {
                return _instrumentType;
            }
            set
            {
                SetProperty(ref _instrumentType, value);
            }
        }

        private string _lastEditor;

        public virtual string LastEditor
        {
            get
            {
                return _lastEditor;
            }
            set
            {
                // Assigned directly, like LastEditDate and DataSource, without SetProperty or a
                // RaisePropertyChanged call.
                _lastEditor = value;
            }
        }

        private DateTime _lastEditDate;

        public virtual DateTime LastEditDate
        {
            get
            {
                return _lastEditDate;
            }
            set
            {
                _lastEditDate = value;
            }
        }

        private DataSource _dataSource;

        public virtual DataSource DataSource
        {
            get
            {
                return _dataSource;
            }
            set
            {
                _dataSource = value;
            }
        }

        #endregion

        #region IDataErrorInfo Members

        /// <summary>
        /// Gets the error message for the property with the given name.
        /// </summary>
        public override string this[string columnName]
        {
            get
            {
                try
                {
                    // Every name falls to the default branch and returns null, so no property of
                    // this class reports a validation error; the catch only rethrows with the
                    // stack intact.
                    switch (columnName)
                    {
                        
                        default:
                            return null;
                    }
                }
                catch (Exception)
                {
                    throw;
                }
            }
        }

        #endregion
    }
}
