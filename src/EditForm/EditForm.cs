/*
 * Edits one sheet in a grid. The constructor loads the xsd and, when the file exists, the xml into
 * the inherited DataSet and binds its first table. Save writes the DataSet back to the same xml
 * only when it has changes, and closing always runs Save with a question first.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;

namespace EditForm
{
	/// <summary>
	/// 编辑表单：按xsd读入xml数据，在表格中编辑
	/// </summary>
	public class EditForm : XmlForm.XForm.XForm
	{
		private string xmlPath;
		private DataGridView grid = new DataGridView();

		public EditForm(XmlForm.XForm.XForm parent, string SheetName, string DatabaseName, string xsdPath, string xmlPath)
		{
			this.SheetName = SheetName;
			this.xmlPath = xmlPath;
			this.Text = SheetName;
			// 从另一表单打开的表单归它所有
			this.Owner = parent;

			Data.ReadXmlSchema(xsdPath);
			if (File.Exists(xmlPath))
				Data.ReadXml(xmlPath);
			// Accepting right after loading marks the loaded rows as unchanged, so only later
			// edits make HasChanges true.
			Data.AcceptChanges();

			grid.Dock = DockStyle.Fill;
			grid.DataSource = Data.Tables[0];
			Controls.Add(grid);
		}

		public override void Save(bool IsAsk)
		{
			// Both end-edit calls push a cell or row still being edited into the table, so the
			// last typed value is counted by HasChanges.
			grid.EndEdit();
			BindingContext[Data.Tables[0]].EndCurrentEdit();
			if (!Data.HasChanges())
				return;
			if (IsAsk && MessageBox.Show("表单“" + SheetName + "”已修改，是否保存？", "保存", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
				return;

			Data.WriteXml(xmlPath);
			// Accepting after the write keeps the close-time Save from asking again about what was
			// just saved.
			Data.AcceptChanges();
		}

		protected override void OnClosing(CancelEventArgs e)
		{
			// Answering No only skips the write; the window still closes.
			Save(true);
			base.OnClosing(e);
		}
	}
}
