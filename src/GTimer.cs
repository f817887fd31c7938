using System.Diagnostics;

namespace SydeDex
{
	/// <summary>
	/// The program's one clock: started at start-up, every stamp in the code is its
	/// ElapsedMilliseconds.
	/// </summary>
	public class GTimer : Stopwatch
	{
		/// <summary>
		/// The milliseconds since the program started.
		/// </summary>
		public long nowStamp()
		{
			return ElapsedMilliseconds;
		}
	}
}
