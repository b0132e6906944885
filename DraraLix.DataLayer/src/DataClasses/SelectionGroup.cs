using System;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DraraLix.DataLayer.DataClasses
{
	/// <summary>
	/// Represents a selection group.
	/// </summary>
	public class SelectionGroup : BaseDataClass
	{

		#region [ Members ]

		private string _id;
		private string _description;
		private string _address;
		private string _zipcode;
		private string _city;
		private string _country;
		private Double _latitude;
		private Double _longtitude;
		private Int32 _typeValue;

		#endregion

		#region [ Constructors ]

		/// <summary>
		/// Initializes a new instance of the <see cref="SelectionGroup"/> class.
		/// </summary>
		public SelectionGroup()
		{
			// Both collections start empty rather than null, so callers can add sources and
			// channels to a new group at once.
			SelectedSources = new ObservableCollection<SelectionGroupSource>();
			SelectedChannels = new ObservableCollection<SelectionGroupChannel>();
		}

		#endregion

		#region [ Properties ]

		/// <summary>
		/// Gets or sets the Id of the <see cref="SelectionGroup"/>.
		/// </summary>
		[StringLength(5)]
		public virtual String Id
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

		/// <summary>
		/// Gets or sets the Description of the <see cref="SelectionGroup"/>.
		/// </summary>
		[StringLength(250)]
		public virtual String Description
		{ 
			get
			{
				return _description;
			}
			set
			{
				SetProperty(ref _description, value);
			}
		}

		/// <summary>
		/// Gets or sets the value that determines the Type of the <see cref="SelectionGroup"/>.
		/// </summary>
		public virtual Int32 TypeValue
		{ 
			get
			{
				return _typeValue;
			}
			set
			{
				// Type is not announced when the stored number changes here, so views bound to
				// Type keep showing the old value.
				SetProperty(ref _typeValue, value);
			}
		}

		/// <summary>
		/// Gets or sets the Type of the <see cref="SelectionGroup"/>.
		/// </summary>
		public virtual SelectionGroupType Type
		{ 
			get
			{
				// No range check is made; a TypeValue with no matching SelectionGroupType member
				// comes back as a bare number cast to the enum.
				return (SelectionGroupType)_typeValue;
			}
			set
			{
				// Only a change of value raises a notification, so rebinding the same type does
				// not mark the group as edited.
				if (_typeValue == (Int32)value)
					return;
					
				_typeValue = (Int32)value;
				// Only Type is announced here, so a view bound to TypeValue is not told when the
				// type is changed through this property.
				RaisePropertyChanged<SelectionGroupType>(() => Type);
			}
		}

		/// <summary>
		/// Gets or sets the Address of the <see cref="SelectionGroup"/>.
		/// </summary>
		[StringLength(250)]
		public String Address
		{
			get
			{
				return _address;
			}
			set
			{
				SetProperty(ref _address, value);
			}
		}

		[StringLength(25)]
		public String Zipcode
		{
			get
			{
				return _zipcode;
			}
			set
			{
				SetProperty(ref _zipcode, value);
			}
		}

		[StringLength(250)]
		public String City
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

		[StringLength(250)]
		public String Country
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

		public Double Latitude
		{
			get
			{
				return _latitude;
			}
			set
			{
				SetProperty(ref _latitude, value);
			}
		}

		/// <summary>
		/// The spelling Longtitude is the property name that bindings and the mapped column use.
		/// </summary>
		public Double Longtitude
		{
			get
			{
				return _longtitude;
			}
			set
			{
				SetProperty(ref _longtitude, value);
			}
		}

		private string _lastEditor;

		/// <summary>
		/// Gets or sets the person who last edited the <see cref="SelectionGroup"/>.
		/// </summary>
		public virtual string LastEditor
		{
			get
			{
				return _lastEditor;
			}
			set
			{
				// Editor and edit date are set without notification, so saving audit details does
				// not count as a user edit.
				_lastEditor = value;
			}
		}
		private DateTime _lastEditDate;

		/// <summary>
		/// Gets or sets the date of the last edit of the <see cref="SelectionGroup"/>.
		/// </summary>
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
		private ObservableCollection<SelectionGroupSource> _selectedSources;

		public virtual ObservableCollection<SelectionGroupSource> SelectedSources
		{
			get
			{
				return _selectedSources;
			}
			set
			{
				_selectedSources = value;
			}
		}

		private ObservableCollection<SelectionGroupChannel> _selectedChannels;

		public virtual ObservableCollection<SelectionGroupChannel> SelectedChannels
		{
			get
			{
				return _selectedChannels;
			}
			set
			{
				_selectedChannels = value;
			}
		}

#endregion

#region [ Methods ]

		/// <summary>
		/// Returns a <see cref="string" /> representing this instance.
		/// </summary>
		/// <returns>
		/// A <see cref="string" /> representing this instance.
		/// </returns>
		public override string ToString()
		{
			// Null fields format as empty text, so a group with no description shows as " : "
			// followed by the Id.
			return String.Format("{0} : {1}", _description, _id);
		}

#endregion

#region [ IDataErrorInfo implementation ]

		/// <summary>
		/// Gets the error message for the property with the given name.
		/// </summary>
		/// <param name="columnName">Name of the property whose error message to get.</param>
		/// <returns>Error message for the property.</returns>
		public override string this[string columnName]
		{
			get
			{
				System.String error = null;
				switch (columnName)
				{
					case nameof(Id):
						// A null, empty or whitespace-only Id is rejected; the length limit of 5
						// is left to the StringLength attribute.
						if (String.IsNullOrWhiteSpace(Id) || Id.Length <= 0)
							error = "Id cannot be empty.";
						break;
				}
				// IsValid is raised on every validation query so its binding is re-read after each
				// column check.
				RaisePropertyChanged(() => IsValid);
				return error;
			}
		}

#endregion

	}
}
