/*
 * Writes a minimal report layout file, overwriting any file of that name, whose root holds only a
 * Title taken from the file name; with no Column elements, Report then prints every column.
 */
using System;
using System.Xml;

namespace XmlForm.XReport
{
	/// <summary>
	/// 生成默认报表格式文件：只有标题（表单名），打印表单的所有列
	/// </summary>
	public class CreatReport
	{
		private string FileName;

		public CreatReport(string FileName)
		{
			this.FileName = FileName;
		}

		public void SetupReport()
		{
			// For C:\app\Xml\Goods.rpt.xml the last part after either separator is Goods.rpt.xml,
			// giving the title Goods.
			string[] ar = FileName.Split('\\', '/');
			string Title = ar[ar.Length - 1].Replace(".rpt.xml", "");

			XmlDocument doc = new XmlDocument();
			XmlElement root = doc.CreateElement("Report");
			root.SetAttribute("Title", Title);
			doc.AppendChild(root);
			doc.Save(FileName);
		}
	}
}
