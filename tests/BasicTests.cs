/*
 * Exercises sheet opening, saving, report layout and printing, style selection and the user
 * renewal call against files in the Xml folder. OpenCopy copies the Goods schema and data under a
 * test's own name, so each test edits its own pair. Pages are counted through a preview
 * controller, so no printer is needed, and the renewal test talks to a local listener.
 */
using System;
using System.Data;
using System.Drawing.Printing;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Xml;
using Xunit;
using XmlForm.XForm;
using XmlForm.XReport;

// The sheets live in Xml/ beside the runner, as beside Basic.exe; each test works on its own copy.
public class BasicTests
{
	private static readonly string XmlPath = Application.StartupPath + @"\Xml\";

	private static XForm OpenCopy(string name)
	{
		// Overwriting lets a rerun start again from Goods; the copy's name becomes the sheet name
		// registered in XForm.Sheets.
		File.Copy(XmlPath + "Goods.xsd", XmlPath + name + ".xsd", true);
		File.Copy(XmlPath + "Goods.xml", XmlPath + name + ".xml", true);
		return Basic.Basic.Open(null, name, name + ".xsd", name + ".xml");
	}

	[Fact]
	public void OpenRegistersSheetUntilItCloses()
	{
		XForm sheet = OpenCopy("OpenCopy");
		Assert.Same(sheet, XForm.Sheets["OpenCopy"]);
		// The Goods data holds three rows.
		Assert.Equal(3, sheet.Data.Tables[0].Rows.Count);
		sheet.Close();
		Assert.False(XForm.Sheets.Contains("OpenCopy"));
	}

	[Fact]
	public void SaveWritesEditsBack()
	{
		XForm sheet = OpenCopy("SaveCopy");
		sheet.Data.Tables[0].Rows[1]["Name"] = "Diary";
		// Saving without the question writes the edited row to SaveCopy.xml, which a fresh DataSet
		// then reads back.
		sheet.Save(false);
		sheet.Close();

		DataSet saved = new DataSet();
		saved.ReadXml(XmlPath + "SaveCopy.xml");
		Assert.Equal("Diary", saved.Tables[0].Rows[1]["Name"]);
	}

	[Fact]
	public void DefaultLayoutNamesTheTitle()
	{
		new CreatReport(XmlPath + "Layout.rpt.xml").SetupReport();
		XmlDocument layout = new XmlDocument();
		layout.Load(XmlPath + "Layout.rpt.xml");
		Assert.Equal("Layout", layout.DocumentElement.GetAttribute("Title"));
		// No Column elements, so a Report on this layout prints all columns.
		Assert.Empty(layout.DocumentElement.ChildNodes);
	}

	private static int PreviewPages(Report report)
	{
		PreviewPrintController preview = new PreviewPrintController();
		// A PreviewPrintController renders the pages into memory, so the page count comes back
		// without a printer.
		report.Document.PrintController = preview;
		report.Document.Print();
		return preview.GetPreviewPageInfo().Length;
	}

	[Fact]
	public void ReportLaysOutRowsByTheLayout()
	{
		XForm sheet = OpenCopy("ReportCopy");
		for (int i = 0; i < 100; i++)
			sheet.Data.Tables[0].Rows.Add("C" + i, "Item " + i, i);
		File.WriteAllText(XmlPath + "ReportCopy.rpt.xml", "<Report Title=\"Goods\"><Column Name=\"Name\" /></Report>");
		// No sheet is passed, so the report finds the open ReportCopy by name.
		Assert.True(PreviewPages(new Report(null, "ReportCopy", "")) > 1);

		File.WriteAllText(XmlPath + "ReportCopy.rpt.xml", "<Report Title=\"Goods\"><Column Name=\"Price\" /></Report>");
		// Price is not a column of the table, so drawing the first row throws ArgumentException.
		Assert.Throws<ArgumentException>(() => PreviewPages(new Report(sheet, "ReportCopy", "")));
		// Accepting the added rows leaves nothing changed, so a Save(true) run on closing, as in
		// EditForm, returns without asking.
		sheet.Data.AcceptChanges();
		sheet.Close();

		// Once closed, the sheet is gone from Sheets, so only the title prints, on one page.
		Assert.Equal(1, PreviewPages(new Report(null, "ReportCopy", "")));
	}

	[Fact]
	public void SelectStyleGivesTheChosenVariant()
	{
		File.WriteAllText(XmlPath + "Style.a.rpt.xml", "<Report />");
		File.WriteAllText(XmlPath + "Style.b.rpt.xml", "<Report />");
		string[] files = Directory.GetFiles(XmlPath, "Style.*.rpt.xml");
		Array.Sort(files);
		SelectStyle select = new SelectStyle(files, XmlPath);
		select.Show();
		// The list was added first, so it is Controls[0].
		ListBox list = (ListBox)select.Controls[0];
		Button ok = (Button)select.AcceptButton;

		ok.PerformClick();
		// OK with nothing selected leaves SelectValue empty.
		Assert.Equal("", select.SelectValue);
		list.SelectedIndex = 1;
		ok.PerformClick();
		Assert.Equal(DialogResult.OK, select.DialogResult);
		// After sorting, index 1 is Style.b, and SelectValue is the folder path plus that file
		// name.
		Assert.Equal(XmlPath + "Style.b.rpt.xml", select.SelectValue);
		select.Close();
	}

	[Fact]
	public void UserRenewalReachesTheHost()
	{
		// Binding port 0 and then stopping yields a port with nothing behind it, so the first
		// renewal fails with WebException.
		TcpListener free = new TcpListener(IPAddress.Loopback, 0);
		free.Start();
		int port = ((IPEndPoint)free.LocalEndpoint).Port;
		free.Stop();
		string host = "127.0.0.1:" + port;
		Assert.ThrowsAny<WebException>(() => new XmlForm.DataAccessProxy.User().UserRenewal(host));

		HttpListener listener = new HttpListener();
		listener.Prefixes.Add("http://" + host + "/");
		listener.Start();
		Task<string> user = Task.Run(() =>
		{
			HttpListenerContext context = listener.GetContext();
			context.Response.Close(new byte[] { (byte)'O', (byte)'K' }, false);
			// QueryString decodes the escaped user name, so it can be compared with
			// Environment.UserName.
			return context.Request.QueryString["user"];
		});
		new XmlForm.DataAccessProxy.User().UserRenewal(host);
		Assert.Equal(Environment.UserName, user.Result);
		listener.Stop();
	}
}
