using System.Collections.Generic;

namespace SydeDex
{
	/// <summary>
	/// The monsters, NPCs and players in sight of the character, and its current target.
	/// </summary>
	public class QuaiClass
	{
		/// <summary>
		/// Everything in sight, as the game shows it.
		/// </summary>
		public List<QuaiIndividual> AllQuai = new List<QuaiIndividual>();
		/// <summary>
		/// The ID of the selected target; -1 when there is none.
		/// </summary>
		public int TargetID = -1;
		/// <summary>
		/// The selected target's HP in percent.
		/// </summary>
		public int TargetHPPercent;
		/// <summary>
		/// The game's answer whether the selected target can be attacked.
		/// </summary>
		public int CanAttackInt;
		/// <summary>
		/// Names that the account must not attack.
		/// </summary>
		public List<string> noAttackArray = new List<string>();
		/// <summary>
		/// Names that the account attacks first.
		/// </summary>
		public List<string> FirstAttackArray = new List<string>();
	}
}
