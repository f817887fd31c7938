namespace SydeDex
{
	/// <summary>
	/// Runs an account's script: one step of the current command per call of RunStep.
	/// </summary>
	public class GScriptRunner
	{
		/// <summary>
		/// The script being run.
		/// </summary>
		public GScript Script = new GScript();
		/// <summary>
		/// The position of the current command in Script.Commands.
		/// </summary>
		public int Index;
		/// <summary>
		/// The number of rounds run to the end.
		/// </summary>
		public int RunTimes;
		/// <summary>
		/// True while the script runs; the account loop calls RunStep only then.
		/// </summary>
		public bool IsOn;

		/// <summary>
		/// Runs the current command once and moves on when it is FINISHED. After the last command
		/// a new round starts, unless ScriptOptions["repeat"] rounds have already been repeated:
		/// then the runner turns off and the account idles.
		/// </summary>
		public void RunStep(AutoAccount account)
		{
			if (Index >= Script.Commands.Count)
			{
				RunTimes++;
				int repeat;
				if (Script.ScriptOptions.TryGetValue("repeat", out repeat) && RunTimes > repeat)
				{
					IsOn = false;
					account.Myself.Status = AllEnums.CharStatuses.IDLE;
					return;
				}
				Index = 0;
				foreach (GScriptCommand command in Script.Commands)
				{
					command.Status = AllEnums.ScriptStatuses.RUNNING;
				}
			}
			GScriptCommand cmd = Script.Commands[Index];
			account.RunScriptCommand(cmd);
			if (cmd.Status == AllEnums.ScriptStatuses.FINISHED)
			{
				Index++;
			}
		}
	}
}
