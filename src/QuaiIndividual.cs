namespace SydeDex
{
	/// <summary>
	/// One monster, NPC or player in sight.
	/// </summary>
	public class QuaiIndividual
	{
		/// <summary>
		/// The ID in the world.
		/// </summary>
		public int ID;
		/// <summary>
		/// The name shown above it.
		/// </summary>
		public string Name = "";
		/// <summary>
		/// HP in percent.
		/// </summary>
		public int HPPercent;
		/// <summary>
		/// X on the map.
		/// </summary>
		public float PosX;
		/// <summary>
		/// Y on the map.
		/// </summary>
		public float PosY;
		/// <summary>
		/// The game's boss value of the monster.
		/// </summary>
		public int IsBossValue;
		/// <summary>
		/// True when the game marks it as an NPC.
		/// </summary>
		public bool IsNPC;
	}
}
