namespace SydeDex
{
	/// <summary>
	/// One function call handed to the game client: the call's code, its numeric arguments in
	/// order (a bool goes in as 1 or 0) and the name of the call that sent it.
	/// </summary>
	public class MessageFunc
	{
		public int Message;
		public int int1;
		public int int2;
		public int int3;
		public int int4;
		public int int5;
		public int int6;
		/// <summary>
		/// The name of the method that sent the call, shown in the client's log.
		/// </summary>
		public string text = "";

		/// <summary>
		/// The call as one log line, e.g. "CallMoveTo 2019 (12, 24, 0, 0, 0, 0)".
		/// </summary>
		public override string ToString()
		{
			return text + " " + Message + " (" + int1 + ", " + int2 + ", " + int3 + ", " + int4 + ", " + int5 + ", " + int6 + ")";
		}
	}
}
