using System.Collections.Generic;

namespace SydeDex
{
	/// <summary>
	/// One command of a script: its name, its parameters and whether it has finished.
	/// </summary>
	public class GScriptCommand
	{
		/// <summary>
		/// The command name, the first field of the line (e.g. "movetalknpc").
		/// </summary>
		public string Command;
		/// <summary>
		/// The fields after the command name, as written.
		/// </summary>
		public List<string> Params = new List<string>();
		/// <summary>
		/// The number of parameters.
		/// </summary>
		public int Count;
		/// <summary>
		/// FINISHED once the command's handler has done its work.
		/// </summary>
		public AllEnums.ScriptStatuses Status = AllEnums.ScriptStatuses.RUNNING;
	}
}
