using System.Collections.Generic;

namespace SydeDex
{
	/// <summary>
	/// The character's party.
	/// </summary>
	public class PartyClass
	{
		/// <summary>
		/// How many members the party has; 0 without a party.
		/// </summary>
		public int PartyNumbers;
		/// <summary>
		/// The ID of the party's leader; 0 without a party.
		/// </summary>
		public int LeaderID;
		/// <summary>
		/// The party's members, the character among them.
		/// </summary>
		public List<PartyMember> AllMembers = new List<PartyMember>();
	}
}
