/*
 * Windows form base that carries the logged-on user, a method ID and a per-form Hashtable of
 * values; BaseAdminFlow.Execute(BaseForm) reads the method ID and user from it. CanFormLoad gates
 * opening by comparing privilege levels, so LogonUser must be assigned before it is called.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using Common.Utility;
using Common.Business;

namespace Common.Business
{
	/// <summary>
	/// 所有WINDOW窗体的基类
	/// </summary>
    public class BaseForm : System.Windows.Forms.Form
	{
		private const String UNHANDLED_EXCEPTION		= "无法处理的异常情况";

		//用户对象
        private User user;
		//方法级别
		private Int32 methodID;
		//数据缓存对象
		private Hashtable data = new Hashtable();

		/// <summary>
		/// WINDOW窗体反调用ADMINFLOW对象
		/// </summary>
		protected BaseAdminFlow adminFlow;
		
		public User LogonUser
		{
			get
			{
				return this.user;
			}
			
			set
			{
				this.user = value;			
			}			
		}

		private String GetRootPath()
		{
            Char[] spl = new Char[]{'\\'};
			String path = Application.StartupPath;
			String[] dirs = path.Split(spl);
			// The startup path is split on backslashes and its second segment is returned, so
			// "C:\App\bin" gives "App"; a path with fewer than two segments gives an empty string.
			if (dirs == null || dirs.Length < 2)
				return "";

			return dirs[1];
		}

		/// <summary>
		/// WINDOW窗体执行函数
		/// </summary>
		/// <param name="ownerType"></param>
		/// <returns></returns>
		public virtual bool CanFormLoad(PrivilegeOwnerType ownerType)
		{
			// Compares the enums' numeric values: a user whose OwnerType is User (2) is refused
			// with a message box when OrganizeUnit (5) is required, and passes when Group (1) is
			// required.
			if ((Int32)this.user.OwnerType < (Int32)ownerType)
			{
                String err = "您不能访问该页面，请联系管理员为您分配更高级别的权限后再访问";
				MessageBox.Show(err,
										BasicConstant.MsgBoxCaption,
										MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

                return false;
			}
			return true;	
		}

		public void SetMethodID(Int32 methodID)
		{
			if (methodID.Equals(null))
				return;
			this.methodID = methodID;
		}
		
		public Int32 MethodID
		{
			get
			{
				return this.methodID;
			}
			
			set
			{
				if (this.methodID.Equals(null))
					return;
				this.methodID = value;
			}			
		}


		public void PutValue(String key,Object keyValue)
		{
			if (key == null || keyValue == null)
				return;
			
			this.data[key] = keyValue;		
		}


		public Object GetValue(String key)
		{
			if (key == null)
				return null;
			
			return this.data[key];		
		}


		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(BaseForm));

			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(292, 273);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "BaseForm";
		}		
	}
}
