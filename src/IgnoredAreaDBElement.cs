namespace SydeDex
{
	/// <summary>
	/// A rectangle of a map where nothing is gathered (one entry of IgnoredAreaDB): X1 to X2 and
	/// Y1 to Y2, edges excluded.
	/// </summary>
	public class IgnoredAreaDBElement
	{
		public int MapID;
		public int X1;
		public int Y1;
		public int X2;
		public int Y2;
	}
}
