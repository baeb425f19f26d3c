/*
 * Runs the ASP.NET page base classes without a web server. Each request gets a fresh HttpContext
 * for the virtual site /site, mapped onto the test folder, with an in-process session, and
 * HttpContext.Current points at it. Run builds a TestPage whose OnLoad calls the test's lambda,
 * processes it and flushes the response into the output writer. Tests then read the redirect
 * location, status code or rendered text. Help does the same for BaseHelp with a url query value.
 */
using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Web;
using System.Web.SessionState;
using System.Web.UI.WebControls;
using Common.BaseService;
using Common.Business;
using Xunit;

// Requests to the site /site, whose folder is the tests' own (web.config there is a copy of App.config).
public class WebTests
{
	private class SiteRequest : System.Web.Hosting.SimpleWorkerRequest
	{
		public SiteRequest(string query, TextWriter output) : base("/site", AppDomain.CurrentDomain.BaseDirectory, "Page.aspx", query, output) { }
		/// <summary>
		/// Strips the /site prefix, so /site/web.config maps to web.config in the test folder.
		/// </summary>
		public override string MapPath(string path) { return AppDomain.CurrentDomain.BaseDirectory + path.Substring("/site".Length); }
	}

	private class TestPage : BaseTopPage
	{
		public Action<TestPage> Loaded;
		/// <summary>
		/// Lets a test set the rights list that HaveRight consults.
		/// </summary>
		public ArrayList Rights { set { rights = value; } }
		/// <summary>
		/// Replaces the base OnLoad with the test's callback, so only the steps the test names run.
		/// </summary>
		protected override void OnLoad(EventArgs e) { Loaded(this); }
	}

	private StringWriter output = new StringWriter();
	private HttpContext context;

	private void NewContext(string query)
	{
		// These keys give the runtime the physical and virtual application paths that a hosting
		// environment would otherwise supply.
		AppDomain.CurrentDomain.SetData(".appPath", AppDomain.CurrentDomain.BaseDirectory);
		AppDomain.CurrentDomain.SetData(".appVPath", "/site");
		// Mono reads web.config of the site only in a hosted application.
		AppDomain.CurrentDomain.SetData(".:!MonoAspNetHostedApp!:.", "yes");
		// Clearing the shared writer keeps one request's output out of the next.
		output.GetStringBuilder().Clear();
		context = new HttpContext(new SiteRequest(query, output));
		// A new session collection with a 20-minute timeout for every request, so nothing set in
		// one request reaches the next.
		SessionStateUtility.AddHttpSessionStateToContext(context, new HttpSessionStateContainer("s", new SessionStateItemCollection(), new HttpStaticObjectsCollection(), 20, true, HttpCookieMode.UseCookies, SessionStateMode.InProc, false));
		HttpContext.Current = context;
	}

	private void Run(Action<TestPage> loaded)
	{
		NewContext("");
		TestPage page = new TestPage();
		page.Loaded = loaded;
		try
		{
			page.ProcessRequest(context);
		}
		// Outside a host a redirect does not end the request, so the lines after it run and fail.
		catch (HttpUnhandledException) when (context.Response.StatusCode == 302) { }
		// Flushing writes the buffered page into output, where tests read it.
		context.Response.Flush();
	}

	private static User UserOf(PrivilegeOwnerType type)
	{
		User user = new User();
		user.OwnerType = type;
		return user;
	}

	private string Help(string url)
	{
		NewContext(url == null ? "" : "url=" + HttpUtility.UrlEncode(url));
		new BaseHelp().ProcessRequest(context);
		context.Response.Flush();
		return output.ToString();
	}

	[Fact]
	public void HelpLinkFromTheUrl()
	{
		// A page URL gives the htm named after its folder on the help site, a Tips query names the
		// htm itself, and no url gives the not-found message.
		Assert.Equal("http://help.local/Help/app/mod/mod.htm", Help("http://host/app/mod/page.aspx"));
		Assert.Equal("http://help.local/Help/app/Order.htm", Help("http://host/app/Tips.aspx?Tips=Order"));
		Assert.Equal("对不起，没有找到您想要的帮助！", Help(null));
	}

	[Fact]
	public void PageAccessByUserAndLevel()
	{
		// With no logon user, CanPageLoad redirects to Login with the identity message.
		Run(p => p.CanPageLoad());
		Assert.Equal(302, context.Response.StatusCode);
		Assert.Equal("/site/Login.aspx?MsgInfo=" + HttpUtility.UrlEncode("由于某些原因，系统无法确定您当前的身份，请重新登录！"), context.Response.RedirectLocation);

		// A user-level user asking for an organization-unit page is sent to Login with the
		// permission message.
		Run(p => { p.LogonUser = UserOf(PrivilegeOwnerType.User); p.CanPageLoad(PrivilegeOwnerType.OrganizeUnit); });
		Assert.Equal("/site/Login.aspx?MsgInfo=" + HttpUtility.UrlEncode("由于某些原因，系统无法确定您当前的权限，请重新登录！"), context.Response.RedirectLocation);

		bool loaded = false;
		// An organization-unit user passes a user-level check, and the session then holds a
		// MsgStorage.
		Run(p => { p.LogonUser = UserOf(PrivilegeOwnerType.OrganizeUnit); loaded = p.CanPageLoad(PrivilegeOwnerType.User); });
		Assert.True(loaded);
		Assert.NotNull(MsgStorage.GetMsgStorage(context.Session));
	}

	[Fact]
	public void LogonUserKeptInTheSession()
	{
		User user = new User();
		object kept = null, removed = "";
		// Setting null removes the user from the session, so reading it back gives null.
		Run(p => { p.LogonUser = user; kept = p.LogonUser; p.LogonUser = null; removed = p.LogonUser; });
		Assert.Same(user, kept);
		Assert.Null(removed);
	}

	[Fact]
	public void StoredValuesAndMethodIdReachTheFlow()
	{
		BaseAdminFlow flow = new BaseAdminFlow();
		object value = null, removed = "";
		Run(p =>
		{
			p.LogonUser = new User();
			// CanPageLoad runs first, since the access test shows the session holds a MsgStorage
			// only after a passed check.
			p.CanPageLoad();
			p.SetMethodID(12);
			// Execute on the page hands its method id 12 to the flow.
			flow.Execute(p);
			p.PutValue("Code", "A01");
			value = p.GetValue("Code");
			p.Remove("Code");
			removed = p.GetValue("Code");
		});
		Assert.Equal(12, flow.MethodID);
		Assert.Equal("A01", value);
		Assert.Null(removed);
	}

	[Fact]
	public void AddWebControlStoresKnownControls()
	{
		Hashtable values = new Hashtable();
		Exception unknown = null;
		Run(p =>
		{
			p.LogonUser = new User();
			p.CanPageLoad();
			DropDownList list = new DropDownList();
			list.ID = "List";
			list.Items.Add(new ListItem("Alpha", "A"));
			list.Items.Add(new ListItem("Beta", "B"));
			list.SelectedIndex = 1;
			CheckBox check = new CheckBox();
			check.ID = "Check";
			check.Checked = true;
			TextBox text = new TextBox();
			text.ID = "Text";
			text.Text = " a ";
			Label label = new Label();
			label.ID = "Label";
			label.Text = "b";
			foreach (WebControl control in new WebControl[] { list, check, text, label })
			{
				p.AddWebControl(control);
				values[control.ID] = p.GetValue(control.ID);
			}
			// A Button is not one of the handled control types, so AddWebControl throws.
			unknown = Record.Exception(() => p.AddWebControl(new Button()));
		});
		// A list stores its selected value, a check box its bool, a text box its trimmed text and
		// a label its text.
		Assert.Equal("B", values["List"]);
		Assert.Equal(true, values["Check"]);
		Assert.Equal("a", values["Text"]);
		Assert.Equal("b", values["Label"]);
		Assert.Equal("在AddWebControl时加入了未知的控件类型！", unknown.Message);
	}

	[Fact]
	public void FillControlsFromRowAndMonth()
	{
		DataTable table = new DataTable();
		table.Columns.Add("Name", typeof(string));
		table.Columns.Add("Born", typeof(DateTime));
		table.Columns.Add("Kind", typeof(string));
		table.Rows.Add("Pencil", new DateTime(2024, 3, 5), "B");
		TextBox name = new TextBox(), born = new TextBox(), first = new TextBox(), last = new TextBox();
		DropDownList kind = new DropDownList();
		name.ID = "Name";
		born.ID = "Born";
		kind.ID = "Kind";
		// Item 0's text is B but its value is A, so landing on index 1 shows the row's B is
		// matched by value.
		kind.Items.Add(new ListItem("B", "A"));
		kind.Items.Add(new ListItem("Beta", "B"));
		Run(p =>
		{
			System.Web.UI.HtmlControls.HtmlForm form = new System.Web.UI.HtmlControls.HtmlForm();
			p.Controls.Add(form);
			form.Controls.Add(name);
			form.Controls.Add(born);
			form.Controls.Add(kind);
			p.FillRowToControl(table.DefaultView);
			p.FillMonthDate(first, last);
		});
		Assert.Equal("Pencil", name.Text);
		// DateTime cells are written as yyyy-MM-dd.
		Assert.Equal("2024-03-05", born.Text);
		Assert.Equal(1, kind.SelectedIndex);
		DateTime today = DateTime.Today;
		// The month range runs from the first of this month to today, with month and day unpadded
		// apart from the fixed 01.
		Assert.Equal(today.Year + "-" + today.Month + "-01", first.Text);
		Assert.Equal(today.Year + "-" + today.Month + "-" + today.Day, last.Text);
	}

	[Fact]
	public void HandleErrorRedirectsWithMessageAndHelp()
	{
		Run(p => p.HandleError(1001));
		// The description and link of Error1001 arrive URL-encoded in the DefaultError address.
		Assert.EndsWith("/site/DefaultError.aspx?ErrMsg=Record+not+found&HelpLink=help%2f1001.htm", context.Response.RedirectLocation);
	}

	[Fact]
	public void RenderWrapsThePageAndRightsAreChecked()
	{
		string secure = null;
		bool right = false, missing = true;
		Run(p =>
		{
			Label label = new Label();
			label.Text = "Body";
			p.Controls.Add(label);
			secure = p.SecureUrlBase;
			// Rights holds only Edit, so Delete is missing.
			p.Rights = new ArrayList(new string[] { "Edit" });
			right = p.HaveRight("Edit");
			missing = p.HaveRight("Delete");
		});
		string page = output.ToString();
		// Render wraps the page's controls in an html document ending in </body></html>.
		Assert.StartsWith("<html>", page);
		Assert.Contains("<span>Body</span>", page);
		Assert.EndsWith("</body></html>", page);
		// SecureUrlBase is https plus the request host plus the application path.
		Assert.Equal("https://" + context.Request.Url.Host + "/site", secure);
		Assert.True(right);
		Assert.False(missing);
	}
}
