namespace SydeDex
{
	/// <summary>
	/// One member of the character's party.
	/// </summary>
	public class PartyMember
	{
		/// <summary>
		/// The member's ID in the world.
		/// </summary>
		public int ID;
		/// <summary>
		/// The member's level.
		/// </summary>
		public int Level;
	}
}
