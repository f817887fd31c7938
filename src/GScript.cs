using System.Collections.Generic;

namespace SydeDex
{
	/// <summary>
	/// A list of script commands run in order, and the script's options.
	/// </summary>
	public class GScript
	{
		/// <summary>
		/// The commands in the order they run.
		/// </summary>
		public List<GScriptCommand> Commands = new List<GScriptCommand>();
		/// <summary>
		/// Script options. "repeat" = how many more rounds run after the first; without it the
		/// script runs again and again.
		/// </summary>
		public Dictionary<string, int> ScriptOptions = new Dictionary<string, int>();
	}
}
