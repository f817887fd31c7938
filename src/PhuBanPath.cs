using System.Collections.Generic;

namespace SydeDex
{
	/// <summary>
	/// One entry of PhuBanPathDB. A sect entry gives the outer map, the instance map inside it, the
	/// NPC that lets the character in and the exit of the instance. A route entry gives a route id
	/// and its points, loaded by Loadphubanpp and LoadPathPoint.
	/// </summary>
	public class PhuBanPath
	{
		/// <summary>
		/// The route id (for example 1140); 0 on a sect entry.
		/// </summary>
		public int ID;
		/// <summary>
		/// The route's points in walking order.
		/// </summary>
		public List<InMapPoint> PathPoints = new List<InMapPoint>();
		/// <summary>
		/// The sect's outer map and the instance map inside it.
		/// </summary>
		public int MapIDNgoai;
		public int MapIDTrong;
		/// <summary>
		/// The NPC of the outer map that lets the character in, where it stands and its menu entry.
		/// </summary>
		public int NPCID;
		public int NPCPosX;
		public int NPCPosY;
		public int NPCMenuTypeID1;
		public int NPCMenuIndex1;
		/// <summary>
		/// The exit of the instance map.
		/// </summary>
		public int ExitX;
		public int ExitY;
	}
}
