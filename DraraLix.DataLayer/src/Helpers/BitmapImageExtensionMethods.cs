using System;
using System.IO;
using System.Linq;
using System.Windows.Media.Imaging;

namespace DraraLix.DataLayer.Helpers
{
    /// <summary>
    /// Contains methods to convert <see cref="BitmapImage"/> to other image formats. 
    /// </summary>
    public static class BitmapImageExtensionMethods
    {
        /// <summary>
        /// Compare a collection of bytes and return if they are equal
        /// </summary>
        /// <param name="image1">Bytes to compare with <paramref name="image2"/></param>
        /// <param name="image2">Bytes to compare with <paramref name="image1"/></param>
        /// <returns>If <paramref name="image1"/> is equal  to <paramref name="image2"/></returns>
        public static bool IsEqual(this BitmapImage image1, BitmapImage image2)
        {
            // Any failure is logged with both images and rethrown, so callers still see the
            // original exception.
            try
            {
                // Either side null gives false, so two null images are not equal.
                if (image1 == null || image2 == null)
                    return false;

                // Both images are re-encoded to PNG and the encoded bytes are compared, not the
                // bytes the images were loaded from. PNG is lossless, so images that decode to the
                // same pixels compare on equal terms whatever their source format.
                return image1.ToBytesAsPng().SequenceEqual(image2.ToBytesAsPng());
            }
            catch (Exception ex)
            {
                LogHelper.AddError(ex, image1, image2);
                throw;
            }
        }

        /// <summary>
        /// Create Base64 string in the format of png
        /// </summary>
        /// <param name="bitmapImage">Bitmap to Encode as Base64</param>
        /// <returns><see cref="BitmapImage"/> encoded as a Base64 string</returns>
        public static string ToBase64AsPng(this BitmapImage bitmapImage)
        {
            MemoryStream stream = null;
            PngBitmapEncoder pngEncoder = null;

            try
            {
                stream = new MemoryStream();
                pngEncoder = new PngBitmapEncoder();
                // Only this single frame is written, so the output holds one image.
                pngEncoder.Frames.Add(BitmapFrame.Create(bitmapImage));
                pngEncoder.Save(stream);
                // ToArray copies the buffer out before the finally block disposes the stream.
                return Convert.ToBase64String(stream.ToArray());
            }
            catch (Exception ex)
            {
                LogHelper.AddError(ex, bitmapImage, stream, pngEncoder);
                throw;
            }
            finally
            {
                if (stream != null)
                    stream.Dispose();
            }
        }

        /// <summary>
        /// Create Base64 string in the format of jpeg
        /// </summary>
        /// <param name="bitmapImage">Bitmap to Encode as Base64</param>
        /// <returns><see cref="BitmapImage"/> encoded as a Base64 string</returns>
        public static string ToBase64AsJpeg(this BitmapImage bitmapImage)
        {
            MemoryStream stream = null;
            JpegBitmapEncoder jpgEncoder = null;

            try
            {
                stream = new MemoryStream();
                jpgEncoder = new JpegBitmapEncoder();
                // JPEG is lossy, so decoding this output does not give back the exact pixels of
                // the source.
                jpgEncoder.Frames.Add(BitmapFrame.Create(bitmapImage));
                jpgEncoder.Save(stream);
                return Convert.ToBase64String(stream.ToArray());
            }
            catch (Exception ex)
            {
                LogHelper.AddError(ex, bitmapImage, stream, jpgEncoder);
                throw;
            }
            finally
            {
                if (stream != null)
                    stream.Dispose();
            }
        }

        /// <summary>
        /// Convert a <see cref="Base64"/> string into a <see cref="System.Drawing.Image"/>
        /// </summary>
        /// <param name="value"><see cref="Base64"/> string to image</param>
        /// <returns><see cref="Base64"/> as <see cref="System.Drawing.Image"/></returns>
        public static System.Drawing.Bitmap FromBase64(string value)
        {
            MemoryStream stream = null;

            try
            {
                // The explicit check makes null fail as ArgumentNullException before any stream is
                // created.
                if (value == null)
                    throw new ArgumentNullException(nameof(value));

                stream = new MemoryStream(Convert.FromBase64String(value));
                try
                {
                    // The cast requires the decoded image to be a System.Drawing.Bitmap; any other
                    // Image type throws InvalidCastException.
                    return (System.Drawing.Bitmap)System.Drawing.Image.FromStream(stream);
                }
                catch
                {
                    stream?.Dispose();
                    throw;
                }
            }
            catch (Exception ex)
            {
                LogHelper.AddError(ex, value, stream);
                throw;
            }
        }

        /// <summary>
        /// Convert a Base64String string to BitmapImage
        /// </summary>
        /// <param name="base64String">string to convert to BitmapImage</param>
        /// <returns><see cref="BitmapImage"/></returns>
        public static BitmapImage FromBase64String(string base64String)
        {
            byte[] bytes = null;
            MemoryStream stream = null;
            BitmapImage bitmapImage = null;
            try
            {
                // A null or malformed string throws here and is logged with the partial state
                // before being rethrown.
                bytes = Convert.FromBase64String(base64String);
                stream = new MemoryStream(bytes, 0, bytes.Length);

                bitmapImage = new BitmapImage();
                bitmapImage.BeginInit();
                // The stream is not disposed here because the image keeps it as its StreamSource.
                bitmapImage.StreamSource = stream;
                bitmapImage.EndInit();

                return bitmapImage;
            }
            catch (Exception ex)
            {
                LogHelper.AddError(ex, base64String, bytes, stream, bitmapImage);
                throw;
            }
        }

        /// <summary>
        /// Convert a collection of bytes to a BitmapImage
        /// </summary>
        /// <param name="bytes">bytes to convert to BitmapImage</param>
        /// <returns><see cref="BitmapImage"/></returns>
        public static BitmapImage FromBytes(byte[] bytes)
        {
            BitmapImage bitmapImage = null;
            MemoryStream stream = null;

            try
            {
                // Null input returns null instead of throwing.
                if (bytes != null)
                {
                    stream = new MemoryStream(bytes, 0, bytes.Length);

                    bitmapImage = new BitmapImage();
                    bitmapImage.BeginInit();
                    bitmapImage.StreamSource = stream;
                    bitmapImage.EndInit();
                }

                return bitmapImage;
            }
            catch (Exception ex)
            {
                LogHelper.AddError(ex, bytes, bitmapImage, stream);
                throw;
            }
        }

        /// <summary>
        /// Convert a Base64String string to BitmapSource
        /// </summary>
        /// <param name="value">string to convert to <see cref="BitmapSource"/></param>
        /// <returns><see cref="BitmapSource"/></returns>
        public static BitmapSource BitmapSourceFromBase64(string value)
        {
            MemoryStream stream = null;
            // Only PNG data is accepted; other formats fail in the decoder constructor.
            PngBitmapDecoder bitmapDecoder = null;
            BitmapSource bitmapSource = null;

            try
            {
                if (value == null)
                    throw new ArgumentNullException(nameof(value));

                stream = new MemoryStream(Convert.FromBase64String(value));
                try
                {
                    // OnLoad decodes the pixels during construction, so the stream can be disposed
                    // in the finally block below.
                    bitmapDecoder = new PngBitmapDecoder(
                        stream,
                        BitmapCreateOptions.PreservePixelFormat,
                        BitmapCacheOption.OnLoad);

                    // Only the first frame is returned.
                    bitmapSource = bitmapDecoder.Frames[0];
                    // Freezing makes the bitmap read-only, so it can be used from threads other
                    // than the one that created it.
                    bitmapSource.Freeze();

                    return bitmapSource;
                }
                finally
                {
                    stream?.Dispose();
                }
            }
            catch (Exception ex)
            {
                LogHelper.AddError(ex, value, stream, bitmapDecoder, bitmapSource);
                throw;
            }
        }

        /// <summary>
        /// Encodes the bitmap as a collection of bytes in a PNG format
        /// </summary>
        /// <param name="bitmapImage">bitmap to encode in a PNG format</param>
        /// <returns>a collection of bytes of the encoded image</returns>
        public static byte[] ToBytesAsPng(this BitmapImage bitmapImage)
        {
            try
            {
                // The Base64 text is decoded straight back, so these bytes are exactly the PNG
                // encoder's output.
                return Convert.FromBase64String(bitmapImage.ToBase64AsPng());
            }
            catch (Exception ex)
            {
                LogHelper.AddError(ex, bitmapImage);
                throw;
            }
        }

        /// <summary>
        /// Encodes the bitmap as a collection of bytes in a JPEG format
        /// </summary>
        /// <param name="bitmapImage">bitmap to encode in a JPEG format</param>
        /// <returns>a collection of bytes of the encoded image</returns>
        public static byte[] ToBytesAsJpeg(this BitmapImage bitmapImage)
        {
            try
            {
                return Convert.FromBase64String(bitmapImage.ToBase64AsJpeg());
            }
            catch (Exception ex)
            {
                LogHelper.AddError(ex, bitmapImage);
                throw;
            }
        }

        public static System.Drawing.Image ToImage(this byte[] bytes)
        {
            MemoryStream stream = null;

            try
            {
                try
                {
                    // Any failure here, including null or undecodable bytes, returns null instead
                    // of throwing.
                    stream = new MemoryStream(bytes);
                    try
                    {
                        return System.Drawing.Image.FromStream(stream);
                    }
                    catch
                    {
                        stream?.Dispose();
                        throw;
                    }
                }
                catch
                {
                    return null;
                }
            }
            catch (Exception ex)
            {
                LogHelper.AddError(ex, bytes, stream);
                throw;
            }
        }
    }
}
