/*
 * Holds a container's descriptive metadata as a bindable object: text fields such as title, author
 * and contact details, nullable compression settings, save counters and dates, and a four-part
 * version. Most setters hand the new value to the base class's SetProperty, while LastEditor,
 * LastEditDate, PqdifFile and DataSources assign their fields directly. Version has no field of
 * its own; it is a dotted-string view over the same long array that VersionInfo exposes, so the
 * two properties always read the same data. The inherited per-property error lookup reports no
 * error for any name.
 */
using System;
using System.Collections.ObjectModel;
using DraraLix.DataLayer.Helpers;

namespace DraraLix.DataLayer.DataClasses
{
    /// <summary>
    /// Derives from BaseDataClass, which supplies the SetProperty and RaisePropertyChanged calls
    /// used by the setters and the indexer that this class overrides.
    /// </summary>
    public class Container : BaseDataClass
    {
        public Container()
        {
            _versionInfo = new[] { 0L, 0L, 0L, 0L };
            // Starts with an empty collection so DataSources is non-null on a new instance; it
            // stays non-null unless the setter later assigns null.
            _dataSources = new ObservableCollection<DataSource>();
        }

        #region Properties

        /// <summary>
        /// Stored as given; nothing in this class generates or checks FileId or Id, so a new
        /// instance carries default values until they are assigned.
        /// </summary>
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

        private string _address1;

        public virtual string Address1
        {
            get
            {
                return _address1;
            }
            set
            {
                SetProperty(ref _address1, value);
            }
        }

        private string _address2;

        public virtual string Address2
        {
            get
            {
                return _address2;
            }
            set
            {
                SetProperty(ref _address2, value);
            }
        }

        private string _application;

        public virtual string Application
        {
            get
            {
                return _application;
            }
            set
            {
                SetProperty(ref _application, value);
            }
        }

        private string _author;

        public virtual string Author
        {
            get
            {
                return _author;
            }
            set
            {
                SetProperty(ref _author, value);
            }
        }

        private string _city;

        public virtual string City
        {
            get
            {
                return _city;
            }
            set
            {
                SetProperty(ref _city, value);
            }
        }

        private string _comments;

        public virtual string Comments
        {
            get
            {
                return _comments;
            }
            set
            {
                SetProperty(ref _comments, value);
            }
        }

        /// <summary>
        /// Nullable, so the property can hold null as well as any enum member; CompressionChecksum
        /// and CompressionStyle are nullable in the same way.
        /// </summary>
        private CompressionAlgorithm? _compressionAlgorithm;

        public virtual CompressionAlgorithm? CompressionAlgorithm
        {
            get
            {
                return _compressionAlgorithm;
            }
            set
            {
                SetProperty(ref _compressionAlgorithm, value);
            }
        }

        private long? _compressionChecksum;

        public virtual long? CompressionChecksum
        {
            get
            {
                return _compressionChecksum;
            }
            set
            {
                SetProperty(ref _compressionChecksum, value);
            }
        }

        private CompressionStyle? _compressionStyle;

        public virtual CompressionStyle? CompressionStyle
        {
            get
            {
                return _compressionStyle;
            }
            set
            {
                SetProperty(ref _compressionStyle, value);
            }
        }

        private string _copyright;

        public virtual string Copyright
        {
            get
            {
                return _copyright;
            }
            set
            {
                SetProperty(ref _copyright, value);
            }
        }

        private string _country;

        public virtual string Country
        {
            get
            {
                return _country;
            }
            set
            {
                SetProperty(ref _country, value);
            }
        }

        /// <summary>
        /// Created is a non-nullable DateTime, so an unassigned instance reads DateTime.MinValue,
        /// whereas LastSaved below is nullable and reads null until set.
        /// </summary>
        private DateTime _created;

        public virtual DateTime Created
        {
            get
            {
                return _created;
            }
            set
            {
                SetProperty(ref _created, value);
            }
        }

        private string _email;

        public virtual string Email
        {
            get
            {
                return _email;
            }
            set
            {
                SetProperty(ref _email, value);
            }
        }

        private string _filename;

        public virtual string Filename
        {
            get
            {
                return _filename;
            }
            set
            {
                SetProperty(ref _filename, value);
            }
        }

        private string _keywords;

        public virtual string Keywords
        {
            get
            {
                return _keywords;
            }
            set
            {
                SetProperty(ref _keywords, value);
            }
        }

        private string _language;

        public virtual string Language
        {
            get
            {
                return _language;
            }
            set
            {
                SetProperty(ref _language, value);
            }
        }

        private string _lastSavedBy;

        public virtual string LastSavedBy
        {
            get
            {
                return _lastSavedBy;
            }
            set
            {
                SetProperty(ref _lastSavedBy, value);
            }
        }

        private DateTime? _lastSaved;

        public virtual DateTime? LastSaved
        {
            get
            {
                return _lastSaved;
            }
            set
            {
                SetProperty(ref _lastSaved, value);
            }
        }

        private string _name;

        public virtual string Name
        {
            get
            {
                return _name;
            }
            set
            {
                SetProperty(ref _name, value);
            }
        }

        private string _notes;

        public virtual string Notes
        {
            get
            {
                return _notes;
            }
            set
            {
                SetProperty(ref _notes, value);
            }
        }

        private string _owner;

        public virtual string Owner
        {
            get
            {
                return _owner;
            }
            set
            {
                SetProperty(ref _owner, value);
            }
        }

        private string _faxNumber;

        public virtual string FaxNumber
        {
            get
            {
                return _faxNumber;
            }
            set
            {
                SetProperty(ref _faxNumber, value);
            }
        }

        private string _phoneNumber;

        public virtual string PhoneNumber
        {
            get
            {
                return _phoneNumber;
            }
            set
            {
                SetProperty(ref _phoneNumber, value);
            }
        }

        private string _postalCode;

        public virtual string PostalCode
        {
            get
            {
                return _postalCode;
            }
            set
            {
                SetProperty(ref _postalCode, value);
            }
        }

        private string _security;

        public virtual string Security
        {
            get
            {
                return _security;
            }
            set
            {
                SetProperty(ref _security, value);
            }
        }

        private string _state;

        public virtual string State
        {
            get
            {
                return _state;
            }
            set
            {
                SetProperty(ref _state, value);
            }
        }

        private string _subject;

        public virtual string Subject
        {
            get
            {
                return _subject;
            }
            set
            {
                SetProperty(ref _subject, value);
            }
        }

        /// <summary>
        /// Plain stored count; nothing here ties it to LastSaved or LastSavedBy, so changing one
        /// leaves the others as they were.
        /// </summary>
        private long? _timesSaved;

        public virtual long? TimesSaved
        {
            get
            {
                return _timesSaved;
            }
            set
            {
                SetProperty(ref _timesSaved, value);
            }
        }

        private string _title;

        public virtual string Title
        {
            get
            {
                return _title;
            }
            set
            {
                SetProperty(ref _title, value);
            }
        }

        private string _trademarks;

        public virtual string Trademarks
        {
            get
            {
                return _trademarks;
            }
            set
            {
                SetProperty(ref _trademarks, value);
            }
        }

        /// <summary>
        /// Computed from _versionInfo on every read and parsed back into it on every write, so it
        /// shares state with VersionInfo instead of holding its own.
        /// </summary>
        public virtual string Version
        {
            get
            {
                // Guards against a null array or one with fewer than four elements, either of
                // which the VersionInfo setter can install; in those cases the getter returns an
                // empty string instead of throwing.
                if (_versionInfo == null || _versionInfo.Length <= 3)
                    return "";

                return string.Format("{0}.{1}.{2}.{3}", 
                    _versionInfo[0],
                    _versionInfo[1],
                    _versionInfo[2],
                    _versionInfo[3]
                );
            }
            set
            {
                string[] parts = null;

                try
                {
                    // A null value makes Split throw a NullReferenceException, which reaches the
                    // caller through the catch below.
                    parts = value.Split('.');

                    // Input with fewer than four dot-separated parts is ignored without an
                    // exception or notification, so "1.2.3" leaves the array as it was. Parts past
                    // the fourth are never read, so "1.2.3.4.5" is stored as 1, 2, 3, 4.
                    if (parts.Length < 4)
                        return;

                    // Each part goes through long.Parse, which throws FormatException for text
                    // such as "a" or an empty part as in "1..3.4", and OverflowException for a
                    // number outside the long range. Values are written into the existing array
                    // rather than a new one, so a caller holding the array from VersionInfo sees
                    // them.
                    _versionInfo[0] = long.Parse(parts[0]);
                    _versionInfo[1] = long.Parse(parts[1]);
                    _versionInfo[2] = long.Parse(parts[2]);
                    _versionInfo[3] = long.Parse(parts[3]);

                    // Because the array is changed in place, SetProperty is not used and the
                    // change is announced by hand, once for Version and once for VersionInfo,
                    // since both read the same array.
                    RaisePropertyChanged(() => Version);
                    RaisePropertyChanged(() => VersionInfo);
                }
                catch (Exception)
                {
                    // Rethrows with the original stack trace, so parse and null failures reach the
                    // caller unchanged.
                    throw;
                }
            }
        }

        /// <summary>
        /// Backing store shared by Version and VersionInfo; the constructor sets it to four zeros.
        /// </summary>
        private long[] _versionInfo;

        public virtual long[] VersionInfo
        {
            get
            {
                return _versionInfo;
            }
            set
            {
                // Replacing the array here changes what Version reports: a null array or one
                // shorter than four makes Version read an empty string, and later Version writes
                // go into the new array.
                SetProperty(ref _versionInfo, value);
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
                // Assigned directly rather than through SetProperty, as are LastEditDate,
                // PqdifFile and DataSources below, so these setters make no RaisePropertyChanged
                // call.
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

        private PqdifFile _pqdifFile;

        public virtual PqdifFile PqdifFile
        {
            get
            {
                return _pqdifFile;
            }
            set
            {
                _pqdifFile = value;
            }
        }

        private ObservableCollection<DataSource> _dataSources;

        public virtual ObservableCollection<DataSource> DataSources
        {
            get
            {
                return _dataSources;
            }
            set
            {
                // Replaces the whole collection, including the one created by the constructor;
                // assigning null leaves DataSources null for later readers.
                _dataSources = value;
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
                    // Every name, including an unknown or null one, falls to the default branch,
                    // so no property of a Container ever reports a validation error.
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
