namespace SydeDex
{
	/// <summary>
	/// The watermelon NPC of one map: its position and id (one entry of DuaHauDB).
	/// </summary>
	public class DuaHauDBElement
	{
		public int MapID;
		public int PosX;
		public int PosY;
		public int NPC_ID;
	}
}
