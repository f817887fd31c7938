using System.Drawing;

namespace GAuto_Auto_None.Properties
{
	/// <summary>
	/// The program's images. The art is missing, so both are blank placeholders.
	/// </summary>
	public static class Resources
	{
		/// <summary>
		/// The "collapse" button image (blank).
		/// </summary>
		public static readonly Bitmap collapse = new Bitmap(16, 16);
		/// <summary>
		/// The "expand" button image (blank).
		/// </summary>
		public static readonly Bitmap expand = new Bitmap(16, 16);
	}
}
