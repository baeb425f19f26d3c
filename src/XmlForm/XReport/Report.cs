/*
 * Prints a sheet's first data table by a layout file and shows it in a maximized preview window
 * with a print button. The constructor reads the title and column names from the layout, falling
 * back to every column of the sheet. BeginPrint resets the row cursor, and each PrintPage call
 * draws the title on the first page, a header of column names, then rows down to the bottom
 * margin. When rows remain, it asks for another page and resumes from RowIndex. With no sheet or
 * no columns only the title prints.
 */
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using System.Xml;

namespace XmlForm.XReport
{
	/// <summary>
	/// 按报表格式文件打印表单：先标题，再按格式中的列打印表单数据的各行
	/// 格式文件：&lt;Report Title="标题"&gt;&lt;Column Name="列名" /&gt;...&lt;/Report&gt;，没有Column时打印所有列
	/// </summary>
	public class Report : System.Windows.Forms.Form
	{
		public PrintDocument Document = new PrintDocument();
		private XmlForm.XForm.XForm Sheet;
		private string Title;
		private ArrayList Columns = new ArrayList();
		//下一页开始的行
		private int RowIndex;

		public Report(XmlForm.XForm.XForm Sheet, string Name, string RptName)
		{
			// 没有传入表单时取同名的已打开表单，没有则只打印格式本身
			if (Sheet == null)
				Sheet = (XmlForm.XForm.XForm)XmlForm.XForm.XForm.Sheets[Name];
			this.Sheet = Sheet;
			if (RptName == null || RptName == "")
				RptName = Application.StartupPath + @"\Xml\" + Name + ".rpt.xml";

			XmlDocument doc = new XmlDocument();
			doc.Load(RptName);
			Title = doc.DocumentElement.GetAttribute("Title");
			foreach (XmlElement Column in doc.DocumentElement.SelectNodes("Column"))
				Columns.Add(Column.GetAttribute("Name"));
			// All columns are used only when the layout names none; named columns are taken as
			// given, and a name the table lacks fails with ArgumentException when rows are drawn.
			if (Columns.Count == 0 && Sheet != null)
				foreach (DataColumn Column in Sheet.Data.Tables[0].Columns)
					Columns.Add(Column.ColumnName);

			Document.DocumentName = Title;
			Document.BeginPrint += new PrintEventHandler(Document_BeginPrint);
			Document.PrintPage += new PrintPageEventHandler(Document_PrintPage);

			// 打印预览和打印命令
			this.Text = Title;
			this.WindowState = FormWindowState.Maximized;
			PrintPreviewControl ppcReport = new PrintPreviewControl();
			ppcReport.Dock = DockStyle.Fill;
			ppcReport.Document = Document;
			Button btnPrint = new Button();
			btnPrint.Text = "打印";
			btnPrint.Dock = DockStyle.Top;
			btnPrint.Click += new EventHandler(btnPrint_Click);
			Controls.Add(ppcReport);
			Controls.Add(btnPrint);
		}

		private void btnPrint_Click(object sender, EventArgs e)
		{
			InitDirectPrint();
			Print();
		}

		/// <summary>
		/// 直接打印到默认打印机，不显示进度
		/// </summary>
		public void InitDirectPrint()
		{
			// A fresh PrinterSettings selects the default printer, and StandardPrintController
			// prints without a progress dialog.
			Document.PrinterSettings = new PrinterSettings();
			Document.PrintController = new StandardPrintController();
		}

		public void Print()
		{
			Document.Print();
		}

		private void Document_BeginPrint(object sender, PrintEventArgs e)
		{
			// Reset before every print or preview run, so a second run starts again from the first
			// row and draws the title.
			RowIndex = 0;
		}

		private void Document_PrintPage(object sender, PrintPageEventArgs e)
		{
			Rectangle Bounds = e.MarginBounds;
			float y = Bounds.Top;
			if (RowIndex == 0)
			{
				using (Font TitleFont = new Font(Font.FontFamily, 16, FontStyle.Bold))
				{
					e.Graphics.DrawString(Title, TitleFont, Brushes.Black, Bounds.Left, y);
					y += TitleFont.GetHeight(e.Graphics) * 2;
				}
			}
			if (Sheet == null || Columns.Count == 0)
				return;

			DataTable Table = Sheet.Data.Tables[0];
			float LineHeight = Font.GetHeight(e.Graphics) * 1.5f;
			// Bounds.Width and Columns.Count are both ints, so the division drops the remainder: a
			// 650-wide margin with 3 columns gives 216 per column.
			float Width = Bounds.Width / Columns.Count;
			for (int i = 0; i < Columns.Count; i++)
				e.Graphics.DrawString((string)Columns[i], Font, Brushes.Black, Bounds.Left + i * Width, y);
			y += LineHeight;

			for (; RowIndex < Table.Rows.Count; RowIndex++)
			{
				// A row that would cross the bottom margin ends the page; RowIndex still points at
				// it, so the next page starts with that row after a fresh header.
				if (y + LineHeight > Bounds.Bottom)
				{
					e.HasMorePages = true;
					return;
				}
				for (int i = 0; i < Columns.Count; i++)
					e.Graphics.DrawString(Table.Rows[RowIndex][(string)Columns[i]].ToString(), Font, Brushes.Black, Bounds.Left + i * Width, y);
				y += LineHeight;
			}
		}
	}
}
