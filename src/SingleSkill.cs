namespace SydeDex
{
	/// <summary>
	/// One skill: a learned skill of the character, or an entry of the skill list GAuto.SkillDBs.
	/// </summary>
	public class SingleSkill
	{
		/// <summary>
		/// -1 for an empty slot.
		/// </summary>
		public int ID;
		/// <summary>
		/// The skill's name; empty until known.
		/// </summary>
		public string Name = "";
		/// <summary>
		/// The key the skill sits on, e.g. "F2".
		/// </summary>
		public string KeyDesc = "";
		/// <summary>
		/// 1 when the skill attacks.
		/// </summary>
		public int IsAttackPhat;
		/// <summary>
		/// 1 when the skill buffs.
		/// </summary>
		public int IsBuffPhat;
		/// <summary>
		/// The skill's delay in milliseconds.
		/// </summary>
		public int DefaultDelay;
	}
}
