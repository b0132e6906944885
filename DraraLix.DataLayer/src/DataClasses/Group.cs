/*
 * Holds one group record: a short Id, a description, a parent group's Id, an active flag and an
 * address with coordinates, each stored through SetProperty so that every change is announced. The
 * group also links to its parent group, its subgroups and its sources. IsEnabled combines the
 * record's validity with the parent's active flag. The indexer checks the Id when a column is
 * validated. CompareTo orders groups by Id, comparing characters by code point.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DraraLix.DataLayer.DataClasses
{
    public partial class Group : BaseDataClass, IComparable
    {
        private string _id;
        private string _description;
        private string _parentGroupId;
        private bool _isActive;
        private string _address;
        private string _zipcode;
        private string _city;
        private string _country;
        private double _latitude;
        private double _longtitude;
        private bool _isNew;

        /// <summary>
        /// Both collections start empty, so a new group never returns null for Sources or SubGroups
        /// unless a caller assigns null through the setters.
        /// </summary>
        public Group()
        {
            Sources = new ObservableCollection<Source>();
            SubGroups = new ObservableCollection<Group>();
        }

        #region Database Fields
        [StringLength(5)]
        public virtual string Id
        {
            get { return _id; }
            set { SetProperty(ref _id, value); }
        }

        [StringLength(250)]
        public virtual string Description
        {
            get { return _description; }
            set { SetProperty(ref _description, value); }
        }

        /// <summary>
        /// Uses the same 5-character limit as Id.
        /// </summary>
        [StringLength(5)]
        public virtual string ParentGroupId
        {
            get { return _parentGroupId; }
            set { SetProperty(ref _parentGroupId, value); }
        }

        public virtual bool IsActive
        {
            get { return _isActive; }
            set { SetProperty(ref _isActive, value); }
        }

        [StringLength(250)]
        public string Address
        {
            get { return _address; }
            set { SetProperty(ref _address, value); }
        }

        [StringLength(25)]
        public string Zipcode
        {
            get { return _zipcode; }
            set { SetProperty(ref _zipcode, value); }
        }

        [StringLength(250)]
        public string City
        {
            get { return _city; }
            set { SetProperty(ref _city, value); }
        }

        [StringLength(250)]
        public string Country
        {
            get { return _country; }
            set { SetProperty(ref _country, value); }
        }

        public double Latitude
        {
            get { return _latitude; }
            set { SetProperty(ref _latitude, value); }
        }

        public double Longtitude
        {
            get { return _longtitude; }
            set { SetProperty(ref _longtitude, value); }
        }

        /// <summary>
        /// NotMapped keeps this flag out of the database, but it still raises change notifications
        /// through SetProperty.
        /// </summary>
        [NotMapped]
        public virtual bool IsNew
        {
            get { return _isNew; }
            set { SetProperty(ref _isNew, value); }
        }



        #endregion

        #region Not Mapped Fields
        /// <summary>
        /// Valid only while the base class's _errors dictionary holds no entries.
        /// </summary>
        [NotMapped]
        public override bool IsValid
        {
            get { return (_errors.Count == 0); }
        }

        /// <summary>
        /// Looks one level up only: an inactive grandparent does not disable this group, and the
        /// group's own IsActive is not consulted. With no ParentGroup loaded, validity alone
        /// decides.
        /// </summary>
        [NotMapped]
        public bool IsEnabled
        {
            get
            {
                //Is alle data opgebouwd?
                if (IsValid == false)
                    return false;

                //is de hoofdgroep actief
                if (ParentGroup != null && ParentGroup.IsActive == false)
                    return false;

                return true;
            }
        }
        #endregion

        #region Navigation Properties
        /// <summary>
        /// These members are plain fields with no change notification, so bindings are not told
        /// when they change.
        /// </summary>
        string _lastEditor;
        public virtual string LastEditor { get { return _lastEditor; } set { _lastEditor = value; } }

        DateTime _lastEditDate;
        public virtual DateTime LastEditDate { get { return _lastEditDate; } set { _lastEditDate = value; } }

        Group _parentGroup;
        public virtual Group ParentGroup { get { return _parentGroup; } set { _parentGroup = value; } }

        ObservableCollection<Source> _sources;
        public virtual ObservableCollection<Source> Sources { get { return _sources; } set { _sources = value; } }
        
        ObservableCollection<Group> _subGroups;
        public virtual ObservableCollection<Group> SubGroups { get { return _subGroups; } set { _subGroups = value; }}
        #endregion



        /// <summary>
        /// Geeft omschijving
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // For example, Description "Sales" and Id "A1" give "Sales (A1)"; a null description
            // interpolates as empty, giving " (A1)".
            return $"{_description} ({_id})";
        }

        /// <summary>
        /// Only "Id" is checked, and any other column name yields null, meaning no error. Each
        /// query raises IsValid so bound views re-read it.
        /// </summary>
        public override string this[string columnName]
        {
            get
            {
                string result = null;
                switch (columnName)
                {
                    case "Id":
                        // Only null or empty fails; an Id of " " passes this check.
                        if (Id == null || Id.Length <= 0)
                            result = "Id field is required or the Id is not numeric!";
                        break;
                }
                RaisePropertyChanged(() => IsValid);
                return result;
            }
        }

        #region CompareTo Method + Operators
        public int CompareTo(object obj)
        {
            // A null obj is not a Group either, so comparing with null throws rather than sorting
            // first.
            if ((obj is Group) == false)
                throw new ArgumentException("Can not compare objects! Not the same ObjectType!");

            var g = (Group)obj;
            // Ordinal comparison puts "B" before "a" because uppercase letters have lower code
            // points; a null Id sorts before any non-null Id.
            return string.Compare(Id, g.Id, StringComparison.Ordinal);
        }
        #endregion
    }
}
