using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DraraLix.DataLayer.DataClasses
{
	public partial class Link : BaseDataClass
	{
		#region [ Members ]

		private Int32 _sourceId;
		private Guid _id;
		private String _document;
		private String _description;
		#endregion

		#region [ Constructors ]

		/// <summary>
		/// Initializes a new instance of the <see cref="Link"/> class.
		/// </summary>
		public Link()
		{
		}

		#endregion

		#region [ Properties ]
		/// <summary>
		/// Gets or sets the <see cref="SourceId"/> of the <see cref="Link"/>.
		/// </summary>
		public virtual Int32 SourceId
		{
			get
			{
				return _sourceId;
			}
			set
			{
				SetProperty(ref _sourceId, value);
			}
		}

		/// <summary>
		/// Gets or sets the <see cref="Id"/> of the <see cref="Link"/>.
		/// </summary>
		public virtual Guid Id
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
		/// Gets or sets the Description of the <see cref="Link"/>.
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
		/// Gets or sets the Document reflecting to the <see cref="Link"/>.
		/// </summary>
		[StringLength(250)]
		public virtual String Document
		{
			get
			{
				return _document;
			}
			set
			{
				// Document does not announce DocumentLink, so setting the text directly leaves
				// views bound to DocumentLink stale.
				if (_document == value)
					return;

				_document = value;
				RaisePropertyChanged<System.String>(() => Document);
			}
		}

		/// <summary>
		/// Gets or sets the URI reflecting to the <see cref="Link"/>.
		/// </summary>
		[NotMapped]
		public virtual Uri DocumentLink
		{
			get
			{
				Uri uri;

				// Only an absolute URI is returned; a relative path or malformed text in Document
				// yields null while Document itself is kept.
				if (Uri.TryCreate(Document, UriKind.Absolute, out uri))
					return uri;

				return null;
			}
			set
			{
				// Comparing text means a null Uri against a null Document counts as no change and
				// raises nothing.
				if (Document == value?.ToString())
					return;

				// The Document setter raises its own notification, so setting DocumentLink
				// notifies both Document and DocumentLink.
				Document = value?.ToString();
				RaisePropertyChanged<Uri>(() => DocumentLink);
			}
		}

		private string _lastEditor;

		/// <summary>
		/// Gets or sets the person who last edited the <see cref="Link"/>.
		/// </summary>
		public virtual string LastEditor
		{
			get
			{
				return _lastEditor;
			}
			set
			{
				_lastEditor = value;
			}
		}
		private DateTime _lastEditDate;

		/// <summary>
		/// Gets or sets the date of the last edit of the <see cref="Link"/>.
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
		#endregion

		#region [ Methods ]
		/// <summary>
		/// Returns a <see cref="string"/> that represents this instance.
		/// </summary>
		/// <returns>
		/// A <see cref="string"/> that represents this instance.
		/// </returns>
		public override string ToString()
		{
			// Documents that do not parse as absolute URIs show as empty text, not as their stored
			// string.
			if (DocumentLink != null)
				return DocumentLink.ToString();
			else
			return "";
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
				// No validation rules apply, so every column of a Link always reports no error.
				return null;
			}
		}

		#endregion
	}
}
