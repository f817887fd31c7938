using System.Drawing;
using System.Windows.Forms;

namespace SydeDex
{
	/// <summary>
	/// The account list. While a row is dragged it shows a line where the row will land.
	/// </summary>
	public class AccountListView : ListView
	{
		int lineBefore = -1;
		int lineAfter = -1;
		// Mono paints the rows on an inner control that hides anything painted on the list itself,
		// so the line is a thin panel laid over the rows. It stays visible (Mono would show it again
		// under the rows) and is moved out of sight instead.
		readonly Panel dropLine = new Panel();

		/// <summary>
		/// Adds the drop line, out of sight.
		/// </summary>
		public AccountListView()
		{
			dropLine.BackColor = Color.Black;
			dropLine.SetBounds(0, -2, 0, 2);
			Controls.Add(dropLine);
		}

		/// <summary>
		/// The row the line is drawn above, -1 for none.
		/// </summary>
		public int LineBefore
		{
			get { return lineBefore; }
			set
			{
				lineBefore = value;
				ShowLine();
			}
		}

		/// <summary>
		/// The row the line is drawn below, -1 for none.
		/// </summary>
		public int LineAfter
		{
			get { return lineAfter; }
			set
			{
				lineAfter = value;
				ShowLine();
			}
		}

		/// <summary>
		/// Puts the line at the top of row LineBefore, else at the bottom of row LineAfter, else
		/// out of sight.
		/// </summary>
		void ShowLine()
		{
			int index = lineBefore >= 0 ? lineBefore : lineAfter;
			int y = -2;
			if (index >= 0 && index < Items.Count)
			{
				Rectangle bounds = Items[index].GetBounds(ItemBoundsPortion.Entire);
				y = lineBefore >= 0 ? bounds.Top - 1 : bounds.Bottom - 1;
			}
			dropLine.SetBounds(0, y, ClientSize.Width, 2);
			Invalidate();
		}
	}
}
