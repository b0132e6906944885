namespace App.Core
{
	/// <summary>
	/// Reads the assembly's hidden strings. They lived in an encrypted resource that is not part
	/// of the source, so every string reads as empty.
	/// </summary>
	internal static class EmbeddedBlobCache
	{
		internal static string GetString(int offset)
		{
			return string.Empty;
		}
	}
}
