using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace SydeDex
{
	/// <summary>
	/// Edits one name list of an account, chosen by DialogMode: 0 the Nga My buff targets,
	/// ListTypes.PET_LIST_DIALOG the pets, 7 the monsters not to attack (MyQuai.noAttackArray,
	/// which the routines also fill and clear).
	/// </summary>
	public class frmItemList : Form
	{
		TextBox txtTen = new TextBox();
		Button btnThem = new Button();
		ListBox lstTen = new ListBox();
		Button btnXoa = new Button();

		/// <summary>
		/// Which list is edited (set before Show).
		/// </summary>
		public int DialogMode;
		/// <summary>
		/// The account whose list is edited (set before Show).
		/// </summary>
		public AutoAccount account;

		/// <summary>
		/// Builds the window: a name box with "Thêm", the list, and "Xóa" for the selected name.
		/// </summary>
		public frmItemList()
		{
			ClientSize = new Size(280, 300);
			txtTen.SetBounds(12, 12, 180, 23);
			btnThem.SetBounds(198, 11, 70, 25);
			btnThem.Text = "Thêm";
			lstTen.SetBounds(12, 44, 256, 210);
			btnXoa.SetBounds(198, 262, 70, 25);
			btnXoa.Text = "Xóa";
			btnThem.Click += btnThem_Click;
			btnXoa.Click += btnXoa_Click;
			Controls.Add(txtTen);
			Controls.Add(btnThem);
			Controls.Add(lstTen);
			Controls.Add(btnXoa);
			AcceptButton = btnThem;
		}

		/// <summary>
		/// The account's list for DialogMode.
		/// </summary>
		List<string> DanhSach
		{
			get
			{
				if (DialogMode == (int)AllEnums.ListTypes.PET_LIST_DIALOG)
				{
					return account.Settings.PetList;
				}
				if (DialogMode == 7)
				{
					return account.MyQuai.noAttackArray;
				}
				return account.Settings.NMBuffList;
			}
		}

		/// <summary>
		/// Titles the window and shows the list when it opens.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			if (DialogMode == (int)AllEnums.ListTypes.PET_LIST_DIALOG)
			{
				Text = "Danh sách pet";
			}
			else if (DialogMode == 7)
			{
				Text = "Quái không đánh";
			}
			else
			{
				Text = "Danh sách buff Nga Mi";
			}
			Text += " - " + account.Myself.Name;
			lstTen.Items.AddRange(DanhSach.ToArray());
		}

		void btnThem_Click(object sender, EventArgs e)
		{
			string ten = txtTen.Text.Trim();
			if (ten != "" && !DanhSach.Contains(ten))
			{
				DanhSach.Add(ten);
				lstTen.Items.Add(ten);
			}
			txtTen.Clear();
		}

		void btnXoa_Click(object sender, EventArgs e)
		{
			string ten = lstTen.SelectedItem as string;
			if (ten != null)
			{
				DanhSach.Remove(ten);
				lstTen.Items.Remove(ten);
			}
		}
	}
}
