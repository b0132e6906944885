/*
 * Holds fourteen static strings, each read once from EmbeddedBlobCache by an integer key.
 */
namespace App.Core
{
	internal sealed class LookupTexts
	{
		/// <summary>
		/// The runtime runs these initializers together, top to bottom, on first use of any member;
		/// if GetString throws, the type stays unusable and later accesses raise
		/// TypeInitializationException.
		/// </summary>
		internal static string LookupText01 = EmbeddedBlobCache.GetString(11996);

		internal static string LookupText02 = EmbeddedBlobCache.GetString(12128);

		internal static string LookupText03 = EmbeddedBlobCache.GetString(12197);

		internal static string LookupText04 = EmbeddedBlobCache.GetString(12479);

		internal static string LookupText05 = EmbeddedBlobCache.GetString(12510);

		internal static string LookupText06 = EmbeddedBlobCache.GetString(12569);

		internal static string LookupText07 = EmbeddedBlobCache.GetString(12640);

		internal static string LookupText08 = EmbeddedBlobCache.GetString(11261);

		internal static string LookupText09 = EmbeddedBlobCache.GetString(12653);

		internal static string LookupText10 = EmbeddedBlobCache.GetString(12664);

		internal static string LookupText11 = EmbeddedBlobCache.GetString(12727);

		internal static string LookupText12 = EmbeddedBlobCache.GetString(12800);

		internal static string LookupText13 = EmbeddedBlobCache.GetString(12809);

		internal static string LookupText14 = EmbeddedBlobCache.GetString(12870);
		/// <summary>
		/// Instances hold no data, since every field is static.
		/// </summary>
		public LookupTexts()
		{
		}
	}
}
