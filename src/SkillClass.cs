using System.Collections.Generic;

namespace SydeDex
{
	/// <summary>
	/// The character's learned skills.
	/// </summary>
	public class SkillClass
	{
		/// <summary>
		/// The learned skills; the first one is the basic attack.
		/// </summary>
		public List<SingleSkill> AllSkills = new List<SingleSkill>();
		/// <summary>
		/// The skill ID of the character's khinh công; 0 when unknown.
		/// </summary>
		public int KhinhCongID;
	}
}
