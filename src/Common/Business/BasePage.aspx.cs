/*
 * Base for web pages. It keeps the logged-on User in session state, guards page loads by login and
 * privilege level, and binds the session's MsgStorage, through which control values and the method
 * ID reach a BaseAdminFlow. A CanPageLoad overload must run first, because the store-backed
 * helpers do nothing while store is null. It also builds URLs from the request host, redirects
 * errors and fills controls from a DataView row.
 */
using System;
using System.Web;
using System.Data;
using Common.Utility;
using Common.BaseService;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Common.Business
{
	/// <summary>
	/// 所有HTTP页面的基类
	/// </summary>
	public class BasePage : System.Web.UI.Page
	{
		private const String UNHANDLED_EXCEPTION		= "没有预料的错误:";
		//缓存用户信息
		private const String KEY_CACHEUSER				= "Cache:User:";
		//缓存模块信息
		public const String KEY_METHODID = "KEY_METHOD_ID";

		//缓存URL配置信息
		private String pageSecureUrlBase;
		private String pageUrlBase;
		/// <summary>
		/// Request host plus application path, shared by the URL properties and both HandleError
		/// overloads.
		/// </summary>
		private String urlSuffix;
		
		protected MsgStorage store;			//缓存后台传输数据的缓存对象
		protected BaseAdminFlow adminFlow;	//反调用ADMIN对象	

		public BasePage()
		{
			try
			{
				// Each page keeps its own request's host. The catch leaves them empty when no request
				// context is present.
				urlSuffix = Context.Request.Url.Host + Context.Request.ApplicationPath;
				pageUrlBase = "http://" + urlSuffix;
			}
			catch {}
		}

		public String SecureUrlBase
		{
			get
			{
				// EnableSsl is read only on the first access, so later configuration changes leave
				// this page's cached value unchanged.
				if (pageSecureUrlBase == null)
				{
					// Built once per page from its request's urlSuffix.
					pageSecureUrlBase =  (ApplicationConfiguration.EnableSsl ? "https://" : "http://") + urlSuffix;
				}
				return pageSecureUrlBase;
			}
		}

		public String UrlBase
		{
			get
			{
				return pageUrlBase;
			}
		}

		public User LogonUser
		{
			get
			{
				// Any failure reading Session, including an object of another type under the key,
				// yields null, which CanPageLoad treats as not logged on.
				try
				{
                    return (User)Session[KEY_CACHEUSER];                
				}
				catch
				{
					return null;
				}
			}
			set
			{
				// Assigning null logs the user out by removing the session entry rather than
				// storing null.
				if (value == null)
				{
					Session.Remove(KEY_CACHEUSER);
				}
				else
				{
                    Session[KEY_CACHEUSER] = value;
				}
			}
		}

		private String GetRootPath()
		{
            Char[] spl = new Char[] { '/' };
			String path = Request.ApplicationPath;
			String[] dirs = path.Split(spl);
			// For "/app" this returns "app"; for the root "/" the split gives two empty strings,
			// so it returns an empty string.
			if (dirs == null || dirs.Length < 2)
				return "";

			return dirs[1];
		}

		public virtual bool CanPageLoad()
		{
			User user = LogonUser;
			if (user == null)
			{
				String msg = "由于某些原因，系统无法确定您当前的身份，请重新登录！";
				String loginUrl = "/" + GetRootPath() + "/Login.aspx";
				loginUrl += "?MsgInfo=" + Server.UrlEncode(msg);
				Response.Redirect(loginUrl, true);
				Server.Transfer(loginUrl, true);
				return false;
			}
            // The session's existing MsgStorage is reused; a new one is created over Session only
            // when none is found.
            store = MsgStorage.GetMsgStorage(Session);
            if(store == null)
                store = new MsgStorage(Session);
			return true;
		}

		public virtual bool CanPageLoad(PrivilegeOwnerType ownerType)
		{
			User user = LogonUser;
			if (user == null)
			{
				String msg = "由于某些原因，系统无法确定您当前的身份，请重新登录！";
				String loginUrl = "/" + GetRootPath() + "/Login.aspx";
				loginUrl += "?MsgInfo=" + Server.UrlEncode(msg);
				Response.Redirect(loginUrl, true);
				Server.Transfer(loginUrl, true);
				return false;
			}
			// A user whose OwnerType is Group (1) fails a User (2) requirement and is sent to the
			// login page with a different message.
			if ((Int32)user.OwnerType < (Int32)ownerType)
			{
				String msg = "由于某些原因，系统无法确定您当前的权限，请重新登录！";
				String loginUrl = "/" + GetRootPath() + "/Login.aspx";
				loginUrl += "?MsgInfo=" + Server.UrlEncode(msg);
				Response.Redirect(loginUrl, true);
				return false;
			}

            store = MsgStorage.GetMsgStorage(Session);

            if (store == null)
                store = new MsgStorage(Session);

			return true;
		}

		/// <summary>
		/// 错误处理
		/// </summary>
		/// <param name="e"></param>
        public void HandleError(ErrorInfo e)  
        {
            // Description and help link are URL-encoded into the DefaultError.aspx query on the
            // current host and application, always over plain HTTP.
            Response.Redirect("http://" + urlSuffix + "/DefaultError.aspx?ErrMsg=" +
                Server.UrlEncode(e.ErrorDescription) + "&HelpLink=" + Server.UrlEncode(e.HelpLink));
        }

		/// <summary>
		/// 错误处理
		/// </summary>
		/// <param name="errCode"></param>
		public void HandleError(Int32 errCode)  
		{
			// The code is first resolved to ErrorInfo through ExceptionHandler, then redirected
			// the same way as the ErrorInfo overload.
			ErrorInfo err = ExceptionHandler.GetError(errCode);
			Response.Redirect("http://" + urlSuffix + "/DefaultError.aspx?ErrMsg=" +
				   Server.UrlEncode(err.ErrorDescription) + "&HelpLink=" + Server.UrlEncode(err.HelpLink));
		}

		public void SetMethodID(Int32 methodID)
		{
			if (store == null)
				return;

            // Written as a decimal string in slot 1, the form BaseAdminFlow.Execute(BasePage)
            // parses back.
            store.PutValue(1, KEY_METHODID, "" + methodID);
		}

		/// <summary>
		/// 缓存表单
		/// </summary>
		/// <param name="webControl"></param>
		public void AddWebControl(WebControl webControl)
		{
			if (store == null || webControl == null)
				return;

			// Each supported control is saved under its ID in slot 1. Text boxes and labels store
			// trimmed text, drop-down lists store the selected value and check boxes store a
			// boolean. Any other control type reaches the assertion with a false condition.
			if (webControl is TextBox)
			{
				TextBox useControl = (TextBox) webControl;
                store.PutValue(1, useControl.ID, useControl.Text.Trim());
				return;
			}
			
			if (webControl is Label)
			{
				Label useControl = (Label) webControl;
                store.PutValue(1, useControl.ID, useControl.Text.Trim());
				return;
			}

			if (webControl is DropDownList)
			{
				DropDownList useControl = (DropDownList) webControl;
				
                store.PutValue(1, useControl.ID, useControl.SelectedItem.Value);
				return;
			}

			if (webControl is CheckBox)
			{
				CheckBox useControl = (CheckBox) webControl;
                if (useControl.Checked)
                    store.PutValue(1, useControl.ID, true);
                else
                    store.PutValue(1, useControl.ID, false);
				return;
			}
            	ApplicationAssert.CheckCondition(false,"在AddWebControl时加入了未知的控件类型！",0);
			
		}

		public void PutValue(String key,Object keyvalue)
		{
			if (store == null || key == null || keyvalue == null)
				return;

            // Slot 1 is shared with AddWebControl and SetMethodID, so a key equal to a control ID
            // overwrites that control's value.
            store.PutValue(1, key, keyvalue);
		}

		public Object GetValue(String key)
		{
			if (store == null || key == null)
				return null;

            return store.GetValue(1, key);
		}

		public void Remove(String key)
		{
			if (store == null || key == null)
				return;

            store.Remove(1, key);
		} 
		/// <summary>
		/// 默认填充本月的时间
		/// </summary>
		/// <param name="date1">起始时间</param>
		/// <param name="date2">结束时间</param>
		public void FillMonthDate(TextBox date1, TextBox date2)
		{
			String first, second;			
			// The start date is built without zero padding, so March gives "-3-01" after the year;
			// the end date comes from SysUtil.GetDay with "-" as separator.
			first = System.DateTime.Today.Year.ToString() + "-" + System.DateTime.Today.Month.ToString() + "-01";
			second = SysUtil.GetDay(System.DateTime.Today, "-");
			date1.Text = first;
			date2.Text = second;
		}

        protected override void Render(HtmlTextWriter writer)
        {                        
            // The base page's output is written between two literal blocks, so all of it ends up
            // inside the markup written here.
            writer.Write(@"<html>
                   <head></head>
                   <include html code for header, logo, left menu, tables 
                        (up to the point where your aspx form is to be shown)>
                ");            
            base.Render(writer);
            writer.Write(@"
                 </td>
                     <close all tables. Include html code for footers, etc>
                 </body></html>");
        }

		/// <summary>
		/// 把DataView的第一行记录填充到相应的控件中(控件ID和列名相同)
		/// </summary>
		/// <param name="dv">dataview</param>
		public void FillRowToControl(DataView dv)
		{
			// Only the first row is used; an empty view leaves the controls untouched.
			if (dv.Count == 0)
				return;
			// Each column whose name equals the ID of a control on this page is copied from the
			// first row; columns with no such control are skipped.
			for (int i = 0; i < dv.Table.Columns.Count; ++i)
			{
				System.Web.UI.Control c = this.FindControl(dv.Table.Columns[i].ToString());
				if (c != null)
				{
					if (c is TextBox)
					{
						TextBox t = (TextBox)c;
                        // DateTime values are parsed back from their string form and shown as
                        // yyyy-MM-dd; other values use ToString, so DBNull shows as an empty
                        // string.
                        if (dv[0][i].GetType().ToString() == "System.DateTime")
                        {
                            t.Text = DateTime.Parse(dv[0][i].ToString()).ToString("yyyy-MM-dd");
                        }
                        else
                        {
                            t.Text = dv[0][i].ToString();
                        }
					}
					if (c is Label)
					{
						Label l = (Label)c;
                        if (dv[0][i].GetType().ToString() == "System.DateTime")
                        {
                            l.Text = DateTime.Parse(dv[0][i].ToString()).ToString("yyyy-MM-dd");
                        }
                        else
                        {
                            l.Text = dv[0][i].ToString();
                        }                        
					}
					if (c is DropDownList)
					{
						DropDownList d = (DropDownList)c;
						int j = 0;
						while (j < d.Items.Count)
						{
							if (d.Items[j].Text == dv[0][i].ToString())
								break;
							j++;
						}
						// A match on the value comes first; the text match is kept for when no value matches.
						int k = j;
						j = 0;
						while (j < d.Items.Count)
						{
							if (d.Items[j].Value == dv[0][i].ToString())
								break;
							j++;
						}
						// Example with items (Text "Yes", Value "1") and (Text "No", Value "0").
						// The column value "0" selects index 1 by value. "No" matches no value, so
						// the text match k = 1 is used. A value matching neither leaves j at Count
						// and falls back to index 0.
						if (j == d.Items.Count)
							j = k;
	
						if (j == d.Items.Count)
							j = 0;
						d.SelectedIndex = j;
					}

					if (c is RadioButtonList)
					{
						RadioButtonList d = (RadioButtonList)c;
						int j = 0;
						while (j < d.Items.Count)
						{
							if (d.Items[j].Text == dv[0][i].ToString())
								break;
							j++;
						}
						// Same value, then text, then first-item choice as for the drop-down list.
						int k = j;
						j = 0;
						while (j < d.Items.Count)
						{
							if (d.Items[j].Value == dv[0][i].ToString())
								break;
							j++;
						}
						if (j == d.Items.Count)
							j = k;
	
						if (j == d.Items.Count)
							j = 0;
						d.SelectedIndex = j;
					}
				}
			}
		}
	}
}
