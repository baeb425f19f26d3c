/*
 * Runs the desktop program: Main puts the host and database names from appSettings into Basic's
 * statics and shows this window. The window lists every sheet that has both an xsd and a
 * same-named xml in the Xml folder beside the program. Opening a sheet either brings its open
 * window forward or has Basic.Open load it, while printing and preview act only on sheets already
 * open, found by name in XForm.Sheets. While the window is up, a timer reports the user to the
 * host once a minute, and closing the window calls basic.MainFormClose.
 */
using System;
using System.Configuration;
using System.IO;
using System.Windows.Forms;

namespace Basic
{
	/// <summary>
	/// 主窗体：列出Xml目录中的表单，打开、打印选中的表单
	/// </summary>
	public class MainWindow : System.Windows.Forms.Form
	{
		private Basic basic = new Basic();
		private ListBox lstSheets = new ListBox();
		private Timer timer = new Timer();

		[STAThread]
		static void Main()
		{
			Basic.HostName = ConfigurationManager.AppSettings["HostName"];
			Basic.DatabaseName = ConfigurationManager.AppSettings["DatabaseName"];
			Basic.MainForm = new MainWindow();
			Application.Run(Basic.MainForm);
		}

		public MainWindow()
		{
			this.Text = "表单";
			// 表单：Xml目录中有同名xml的xsd
			string XmlPath = Application.StartupPath + @"\Xml\";
			// A sheet is listed only when Name.xml sits beside Name.xsd; an xsd without its xml is
			// skipped.
			foreach (string XsdFile in Directory.GetFiles(XmlPath, "*.xsd"))
			{
				string Name = Path.GetFileNameWithoutExtension(XsdFile);
				if (File.Exists(XmlPath + Name + ".xml"))
					lstSheets.Items.Add(Name);
			}
			lstSheets.Dock = DockStyle.Fill;
			Controls.Add(lstSheets);
			AddButton("打开", new EventHandler(Open_Click));
			AddButton("打印", new EventHandler(Print_Click));
			AddButton("打印预览", new EventHandler(Preview_Click));

			this.Closing += new System.ComponentModel.CancelEventHandler(basic.MainFormClose);
			// 60000 ms, so basic.UserRenewal runs once a minute until the program ends.
			timer.Interval = 60000;
			timer.Tick += new EventHandler(basic.UserRenewal);
			timer.Start();
		}

		private void AddButton(string Text, EventHandler Click)
		{
			Button btn = new Button();
			btn.Text = Text;
			btn.Dock = DockStyle.Bottom;
			btn.Click += Click;
			Controls.Add(btn);
		}

		private void Open_Click(object sender, EventArgs e)
		{
			string Name = (string)lstSheets.SelectedItem;
			if (Name == null)
				return;
			// An already open sheet is brought forward rather than loaded a second time; otherwise
			// Basic.Open gets the bare file names of the pair.
			if (XmlForm.XForm.XForm.Sheets.Contains(Name))
				((Form)XmlForm.XForm.XForm.Sheets[Name]).Activate();
			else
				Basic.Open(null, Name, Name + ".xsd", Name + ".xml");
		}

		private void Print_Click(object sender, EventArgs e)
		{
			PrintSelected(false);
		}

		private void Preview_Click(object sender, EventArgs e)
		{
			PrintSelected(true);
		}

		// 打印选中的已打开表单
		private void PrintSelected(bool IsWithDesign)
		{
			// With nothing selected the empty name is looked up instead, so the lookup never gets
			// a null key; a sheet that is not open gives null and nothing prints.
			XmlForm.XForm.XForm Sheet = (XmlForm.XForm.XForm)XmlForm.XForm.XForm.Sheets[lstSheets.SelectedItem ?? ""];
			if (Sheet != null)
				basic.Print(Sheet, IsWithDesign, null);
		}
	}
}
