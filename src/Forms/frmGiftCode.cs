using System;
using System.Drawing;
using System.Windows.Forms;

namespace SydeDex.Forms
{
	/// <summary>
	/// Activates a gift code through the licence server.
	/// </summary>
	public class frmGiftCode : Form
	{
		TextBox txtCode = new TextBox();

		/// <summary>
		/// Builds the dialog: the code box and the activate button.
		/// </summary>
		public frmGiftCode()
		{
			Text = "Kích hoạt thẻ tặng";
			ClientSize = new Size(300, 70);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterScreen;
			MaximizeBox = false;
			MinimizeBox = false;
			txtCode.SetBounds(12, 12, 276, 22);
			Button btnKichHoat = new Button { Text = "Kích hoạt" };
			btnKichHoat.SetBounds(188, 38, 100, 26);
			btnKichHoat.Click += btnKichHoat_Click;
			Controls.Add(txtCode);
			Controls.Add(btnKichHoat);
		}

		/// <summary>
		/// Sends the code to the licence server and tells its answer.
		/// </summary>
		void btnKichHoat_Click(object sender, EventArgs e)
		{
			if (LicenseServer.KichHoatGiftCode(txtCode.Text))
			{
				MessageBox.Show("Đã kích hoạt thẻ tặng.", Text);
				Close();
			}
			else
			{
				MessageBox.Show("Không kích hoạt được thẻ tặng. " + LicenseServer.TuChoi, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
	}
}
