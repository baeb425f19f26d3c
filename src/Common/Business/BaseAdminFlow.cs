/*
 * Base for business-rule flow objects, which take their call context from one of three Execute
 * overloads. The web-page overload reads the method ID from the session message store, the
 * Windows-form overload reads the method ID and user from the form, and the third takes a raw
 * method ID and a Hashtable. Execute must run first. PutValue, GetValue and Remove then work on
 * the Hashtable given by the third overload or by the Data setter. Every overload returns 0.
 */
using System;
using System.Collections;
using Common.BaseService;
using Common.Utility;

namespace Common.Business
{
	/// <summary>
	/// 提供系统业务规则调用的基础类
	/// 该类可以在HTTP（表示层）或COM（SC类）中被调用
	/// 调用该类时，必须 Execute访问页面的Page请求（调用在HTTP(表示层)中访问该类）
	///							   Execute方法名和方法参数(调用在COM(SC类)中访问该类)
	/// </summary>
	public class BaseAdminFlow : BaseBO
	{
		//METHODID_NOTKNOWN = 0 方法号为未知
		private const Int32 METHODID_NOTKNOWN = 0;

		//store，NetMsg或NetMsgSc对象，缓存数据，因为这两个类型的数据可以不在相同的域中被传输
		protected MsgStorage store;	
		//page，HTTP页面
		protected BasePage page;		
		//form，WINDOW页面
		protected BaseForm form;

		//LogonUser，登录用户信息
		protected User LogonUser;

		//methodID，方法号
		private Int32 methodID;
		//data，数据表
		private Hashtable data;

		public BaseAdminFlow()
		{
		}

		/// <summary>
		/// 执行规则调用（不继续使用）
		/// </summary>
		/// <returns></returns>
		public virtual Int32 Execute(BasePage page)
		{
			this.store = MsgStorage.GetMsgStorage(page.Session);
			this.page = page;

            // The method ID must already sit in slot 1 under KEY_METHODID as a decimal string, the
            // form BasePage.SetMethodID writes; Int32.Parse throws when that entry is absent or
            // not numeric.
            this.methodID = Int32.Parse((String) store.GetValue(1, BasePage.KEY_METHODID));
			
			this.LogonUser = page.LogonUser;

			return 0;
		}

		/// <summary>
		/// 执行规则调用（WINDOW系统调用）
		/// </summary>
		/// <returns></returns>
		public virtual Int32 Execute(BaseForm form)
		{
			this.form = form;
			
			this.methodID = form.MethodID;
			
			this.LogonUser = form.LogonUser;
			
			return 0;
		}

		/// <summary>
		/// 执行规则调用（HTTP系统 NET系统调用）
		/// </summary>
		/// <returns></returns>
		public virtual Int32 Execute(Int32 methodID,Hashtable data)
		{
			this.methodID = methodID;
			this.data = data;

			return 0;
		}		

		public void PutValue(String key,Object keyValue)
		{
			// A null key or value is dropped silently instead of stored.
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

		public void Remove(String key)
		{
			if (this.data == null)
				return;
			if (key == null)
				return;

			this.data.Remove(key);
		}

		public int MethodID
		{
			get
			{
				return this.methodID;
			}
			set
			{
				this.methodID = value;
			}
		}

		public Hashtable Data
		{
			get
			{
				return this.data;
			}
			set
			{
				this.data = value;
			}
		}
	}
}
