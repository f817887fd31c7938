namespace SydeDex
{
	/// <summary>
	/// Turns command lines into script commands.
	/// </summary>
	public static class GScriptEngine
	{
		/// <summary>
		/// Parses one comma-separated line ("command,param1,param2...") into a command and adds it
		/// to the script.
		/// </summary>
		public static void ScriptMe(string line, GScript script)
		{
			string[] fields = line.Split(',');
			GScriptCommand cmd = new GScriptCommand();
			cmd.Command = fields[0];
			for (int i = 1; i < fields.Length; i++)
			{
				cmd.Params.Add(fields[i]);
			}
			cmd.Count = cmd.Params.Count;
			script.Commands.Add(cmd);
		}
	}
}
