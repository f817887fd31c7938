using System;
using System.Drawing;
using System.Windows.Forms;

namespace SydeDex
{
	/// <summary>
	/// Asks the user to confirm a purchase; the answer goes to frmLogin.GAuto.ConfirmBoxResult.
	/// </summary>
	public class frmGGConfirm : Form
	{
		Label lblQuestion = new Label();

		/// <summary>
		/// The question shown.
		/// </summary>
		public string textQuestion
		{
			get { return lblQuestion.Text; }
			set { lblQuestion.Text = value; }
		}

		/// <summary>
		/// Builds the dialog: the question and the Yes and No buttons.
		/// </summary>
		public frmGGConfirm()
		{
			Text = "Xác nhận";
			ClientSize = new Size(360, 150);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterScreen;
			MaximizeBox = false;
			MinimizeBox = false;
			lblQuestion.SetBounds(12, 12, 336, 90);
			Button btnYes = new Button { Text = "Đồng ý" };
			btnYes.SetBounds(172, 112, 85, 26);
			btnYes.Click += (s, e) => TraLoi(DialogResult.Yes);
			Button btnNo = new Button { Text = "Không" };
			btnNo.SetBounds(263, 112, 85, 26);
			btnNo.Click += (s, e) => TraLoi(DialogResult.No);
			Controls.Add(lblQuestion);
			Controls.Add(btnYes);
			Controls.Add(btnNo);
		}

		/// <summary>
		/// Keeps the answer and closes the dialog.
		/// </summary>
		void TraLoi(DialogResult answer)
		{
			frmLogin.GAuto.ConfirmBoxResult = answer;
			Close();
		}
	}
}
