using System.Collections.Generic;

namespace SydeDex
{
	/// <summary>
	/// One section of the user's path-point file: its name and its points.
	/// </summary>
	public class UserPathPoint
	{
		/// <summary>
		/// The section's name, the text between [ and ].
		/// </summary>
		public string SectionName = "";
		/// <summary>
		/// The section's points in file order.
		/// </summary>
		public List<InMapPoint> PathPoints = new List<InMapPoint>();
	}
}
