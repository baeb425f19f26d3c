/*
 * Lets the user pick one report layout from a list of file names. OK with a selection sets
 * SelectValue to the folder path plus the chosen name and closes with DialogResult.OK. OK with
 * nothing selected does nothing, and Escape or Cancel closes with Cancel.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace XmlForm.XReport
{
	/// <summary>
	/// 选择打印样式（报表格式文件 name.style.rpt.xml）
	/// </summary>
	public class SelectStyle : System.Windows.Forms.Form
	{
		//选中的报表格式文件
		public string SelectValue = "";

		private string FilePath;
		private ListBox lstStyle = new ListBox();

		public SelectStyle(string[] Files, string FilePath)
		{
			this.FilePath = FilePath;
			this.Text = "选择打印样式";

			// 列出文件名
			foreach (string File in Files)
				lstStyle.Items.Add(Path.GetFileName(File));
			lstStyle.Dock = DockStyle.Fill;

			Button btnOK = new Button();
			btnOK.Text = "确定";
			btnOK.Dock = DockStyle.Bottom;
			btnOK.Click += new EventHandler(btnOK_Click);
			Button btnCancel = new Button();
			btnCancel.Text = "取消";
			btnCancel.Dock = DockStyle.Bottom;
			btnCancel.DialogResult = DialogResult.Cancel;

			Controls.Add(lstStyle);
			Controls.Add(btnOK);
			Controls.Add(btnCancel);
			AcceptButton = btnOK;
			CancelButton = btnCancel;
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			if (lstStyle.SelectedItem == null)
				return;
			// FilePath is joined directly to the name, so C:\app\Xml\ and Style.b.rpt.xml give
			// C:\app\Xml\Style.b.rpt.xml.
			SelectValue = FilePath + lstStyle.SelectedItem;
			DialogResult = DialogResult.OK;
		}
	}
}
