namespace SydeDex
{
	/// <summary>
	/// Holds the named values that the accounts and the main window use. AutoAccount derives from
	/// it, so its code names these types without the AllEnums prefix.
	/// </summary>
	public class AllEnums
	{
		/// <summary>
		/// What the character is doing for the bot: standing, walking to a point or opening a bag.
		/// </summary>
		public enum CharStatuses
		{
			IDLE,
			GOGOGO,
			NHATBOC
		}

		/// <summary>
		/// The account's AI mode. 0 is the default mode, which has no name; the code tests it as
		/// (int)AIMode == 0.
		/// </summary>
		public enum AIModes
		{
			DANHTUDO = 1,
			NHIEMVU = 2,
			THUONGNHAN = 3
		}

		/// <summary>
		/// How the account fights. TUNGCON and DANHTUNGCON are one value under two names.
		/// </summary>
		public enum FightingModes
		{
			DANHTUNGCON = 0,
			TUNGCON = DANHTUNGCON,
			DANHGOMQUAI = 1,
			DANHPETONLY = 2
		}

		/// <summary>
		/// Which items are picked from a bag. ALL and NHATHET are one value under two names.
		/// </summary>
		public enum NhatItemModes
		{
			NHATHET = 0,
			ALL = NHATHET,
			NHATLIST = 1,
			NHATLOAITRU = 2
		}

		/// <summary>
		/// The character's sect. 0 means not known yet.
		/// </summary>
		public enum Menpais
		{
			NGAMI = 1,
			QUYCOC = 2
		}

		/// <summary>
		/// The character's fighting role; it sets the range at which a target is taken.
		/// </summary>
		public enum CharTypes
		{
			NUKER,
			TANKER
		}

		/// <summary>
		/// The program's mode; the code names none of its values.
		/// </summary>
		public enum AutoModes
		{
		}

		/// <summary>
		/// The state of one script command.
		/// </summary>
		public enum ScriptStatuses
		{
			RUNNING,
			FINISHED
		}

		/// <summary>
		/// The lists that frmItemList edits (its DialogMode). The code passes 0 (the Nga My buff
		/// list) and 7 (monsters not to attack) as plain numbers.
		/// </summary>
		public enum ListTypes
		{
			PET_LIST_DIALOG = 1
		}

		/// <summary>
		/// Values of Myself.ActionStatus, the action the game reports for the character.
		/// </summary>
		public static class CharActionStatuses
		{
			/// <summary>Collecting from a node (herb or mine).</summary>
			public const int PLAY_COLLECT = 8;
			/// <summary>Mining.</summary>
			public const int GOLD_MINE = 9;
		}

		/// <summary>
		/// Values of Settings.TNBuyingMode.
		/// </summary>
		public static class TNBuyingModes
		{
			/// <summary>Buy by amount.</summary>
			public const int THEOSO = 0;
			/// <summary>Buy the chosen item.</summary>
			public const int THEOCHIDINH = 1;
		}
	}
}
