namespace SydeDex
{
	/// <summary>
	/// One skill in an account's skill list, with its delay.
	/// </summary>
	public class SkillPlayItem
	{
		/// <summary>
		/// The skill.
		/// </summary>
		public SingleSkill SkillItem;
		/// <summary>
		/// Whether the skill is played; its row's check box.
		/// </summary>
		public bool IsEnabled = true;
		/// <summary>
		/// Seconds between two casts.
		/// </summary>
		public int SkillDelayInSecond;
	}
}
