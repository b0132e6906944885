/*
 * Holds one screen: a name, a title, a description, a background image and its list of elements.
 * The image is stored as bytes. It is exposed as a BitmapImage by converting through the helper
 * extension methods in both directions. Controls, TagName, ScreenName and Background are alternate
 * names that read or write the stored members. The indexer keeps _errors in step with each column
 * check, so IsValid and Error reflect the latest result.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Windows.Media.Imaging;
using DraraLix.DataLayer.Helpers;

namespace DraraLix.DataLayer.DataClasses
{
    public class Screen : BaseDataClass
    {
        private int _id;
        private string _name;
        private string _description;
        private string _title;
        private string _backgroundImageFile;
        private byte[] _imageBytes;

        public Screen()
        {
            // Starts with an empty list, so a new screen never returns null for its elements.
            ScreenElements = new List<ScreenElement>();
        }

        #region Database Fields
        public int Id { get { return _id; } set { SetProperty(ref _id, value); } }
        public string Name { get { return _name; } set { SetProperty(ref _name, value); } }
        public string Title { get { return _title; } set { SetProperty(ref _title, value); } }
        public string Description { get { return _description; } set { SetProperty(ref _description, value); } }
        public string BackgroundImageFile { get { return _backgroundImageFile; } set { SetProperty(ref _backgroundImageFile, value); } }


        public virtual byte[] BackgroundImageBytes
        {
            get { return _imageBytes; }
            // BackgroundImage is derived from these bytes, so it is announced too whenever
            // SetProperty returns true.
            set { if (SetProperty(ref _imageBytes, value)) RaisePropertyChanged(() => BackgroundImage); }
        }
        #endregion

        #region Not Mapped Fields
        [NotMapped]
        public virtual BitmapImage BackgroundImage
        {
            // Decodes the bytes through FromBytes on every read.
            get { return (BitmapImageExtensionMethods.FromBytes(BackgroundImageBytes)); }
            set
            {
                if (BackgroundImage == value)
                    return;

                // Writing through BackgroundImageBytes stores the image as PNG whatever its source
                // format, and the bytes setter raises its own notifications.
                BackgroundImageBytes = value.ToBytesAsPng();
                RaisePropertyChanged(() => BackgroundImage);
            }
        }
        #endregion

        #region Navigation Properties
        string _lastEditor;
        public virtual string LastEditor { get { return _lastEditor; } set { _lastEditor = value; } }

        System.DateTime _lastEditDate;
        public virtual System.DateTime LastEditDate { get { return _lastEditDate; } set { _lastEditDate = value; } }

        List<ScreenElement> _elements;
        public virtual List<ScreenElement> ScreenElements { get { return _elements; } set { _elements = value; } }
        #endregion

        #region Validation
        public override string this[string columnName]
        {
            get
            {
                // Clearing the column's old entry first lets a corrected value drop its error. For
                // example, Id -1 stores the message under "Id", and a later check with Id 3
                // removes it.
                if (_errors.ContainsKey(columnName))
                    _errors.Remove(columnName);

                string result = null;
                switch (columnName)
                {
                    case ("Id"):
                        if (Id < 0)
                            result = "Id field is required or the Id is not positive!";
                        break;
                }

                if (result != null)
                    _errors.Add(columnName, result);

                // Raised on every query, so views bound to IsValid or Error refresh after each
                // column check.
                RaisePropertyChanged(() => IsValid);
                RaisePropertyChanged(() => Error);
                return result;
            }
        }
        #endregion

        /// <summary>
        /// The screen's elements, as the designer and the screen view name them.
        /// </summary>
        [NotMapped]
        public List<ScreenElement> Controls
        {
            // Returns the same list instance as ScreenElements, so edits made through either
            // property are shared.
            get { return ScreenElements; }
            set { ScreenElements = value; }
        }

        /// <summary>
        /// The screen's name, as the menu and the item lists name it.
        /// </summary>
        [NotMapped]
        public string TagName { get { return Name; } }

        /// <summary>
        /// A read-only alias for Name, like TagName.
        /// </summary>
        [NotMapped]
        public string ScreenName { get { return Name; } }

        /// <summary>
        /// The background image's bytes, as the designer names them.
        /// </summary>
        [NotMapped]
        public byte[] Background
        {
            // Writing here goes through BackgroundImageBytes, so BackgroundImage is announced as
            // well.
            get { return BackgroundImageBytes; }
            set { BackgroundImageBytes = value; }
        }

        /// <summary>
        /// The designer's layout of the screen; not stored.
        /// </summary>
        [NotMapped]
        public string LayoutDocument { get; set; }
    }
}
