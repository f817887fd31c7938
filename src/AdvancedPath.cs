namespace SydeDex
{
	/// <summary>
	/// A gate from one map to another: the spot to stand on and, when the gate is an NPC, the NPC
	/// and the menu entry that sends the character across (one entry of AutoPathDB).
	/// </summary>
	public class AdvancedPath
	{
		/// <summary>
		/// The map the gate stands on.
		/// </summary>
		public int MapID;
		/// <summary>
		/// The map the gate leads to.
		/// </summary>
		public int ToMapID;
		/// <summary>
		/// Where to stand to use the gate.
		/// </summary>
		public int GatePosX;
		public int GatePosY;
		/// <summary>
		/// The NPC to talk to; -1 when the gate is crossed by walking onto it.
		/// </summary>
		public int NPC_ID = -1;
		/// <summary>
		/// The menu and the entry of the NPC's dialogue that sends the character across.
		/// </summary>
		public int NPCMenuTypeID_1;
		public int NPCMenuIndex_1;
	}
}
