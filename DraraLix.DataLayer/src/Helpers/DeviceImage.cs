/*
 * Holds one image from a device file: its raw bytes in Data, the BitmapImage decoded from them in
 * Image, and a Type string; only the Data setter builds Image.
 */
using DraraLix.DataLayer.DataClasses;
using System.Windows.Media.Imaging;

namespace DraraLix.DataLayer.Helpers
{
    public class DeviceImage : BaseDataClass
    {
        private string _type;
        private BitmapImage _image;

        public DeviceImage()
        {

        }

        public string Type
        {
            get { return _type; }
            set { SetProperty(ref _type, value, nameof(Type)); }
        }

        public BitmapImage Image
        {
            get { return _image; }
            set { SetProperty(ref _image, value, nameof(Image)); }
        }

        public override string this[string columnName]
        {
            get
            {
                return null;
            }
        }


        /// <summary>The image's bytes as a device file holds them; setting them loads the Image.</summary>
        public byte[] Data
        {
            get { return _data; }
            set
            {
                // _data is replaced first, so a null value or bytes that do not decode make the
                // next lines throw, leaving _data changed and Image as it was.
                _data = value;
                var image = new BitmapImage();
                image.BeginInit();
                // OnLoad decodes the whole stream during EndInit, so the finished image no longer
                // needs the MemoryStream.
                image.CacheOption = BitmapCacheOption.OnLoad;
                image.StreamSource = new System.IO.MemoryStream(value);
                image.EndInit();
                Image = image;
            }
        }

        private byte[] _data;

    }


}
