/*
 * Base window form holding a sheet name, a report-format name and a DataSet; the shared static
 * Sheets table maps sheet names to open forms, and closing a form drops its entry.
 */
using System;
using System.Collections;
using System.Data;
using System.Windows.Forms;

namespace XmlForm.XForm
{
	/// <summary>
	/// 所有表单的基类
	/// </summary>
	public class XForm : System.Windows.Forms.Form
	{
		//打开的表单（表单名 -> 表单）
		public static Hashtable Sheets = new Hashtable();

		//表单名
		public string SheetName;

		//表单指定的报表格式文件，为空时使用默认格式
		public string RptName = "";

		//表单数据
		public DataSet Data = new DataSet();

		public XForm()
		{
		}

		/// <summary>
		/// 保存表单数据，IsAsk为true时先询问
		/// </summary>
		public virtual void Save(bool IsAsk)
		{
		}

		/// <summary>
		/// Removal happens only when the entry is this exact instance, so a different form
		/// registered under the same name stays in Sheets.
		/// </summary>
		protected override void OnClosed(EventArgs e)
		{
			// 关闭的表单离开 Sheets
			if (Sheets[SheetName] == this)
				Sheets.Remove(SheetName);
			base.OnClosed(e);
		}
	}
}
