namespace SydeDex
{
	/// <summary>
	/// One point of a route on a map.
	/// </summary>
	public class InMapPoint
	{
		/// <summary>
		/// X on the map.
		/// </summary>
		public int PosX;
		/// <summary>
		/// Y on the map.
		/// </summary>
		public int PosY;
		/// <summary>
		/// 1 to ride to the point.
		/// </summary>
		public int Horse;
		/// <summary>
		/// 1 to have the party follow.
		/// </summary>
		public int PartyFollow;
		/// <summary>
		/// The point's number in its section, from 1.
		/// </summary>
		public int STT;
		/// <summary>
		/// True once the character has reached the point.
		/// </summary>
		public bool Arrived;
		/// <summary>
		/// True once the monsters at the point are dead.
		/// </summary>
		public bool Cleared;
	}
}
