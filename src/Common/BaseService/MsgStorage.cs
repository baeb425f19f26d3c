/*
 * Keeps per-session values in numbered slots, each its own Hashtable. Creating an instance stores
 * it in the session under a fixed key, replacing any earlier one, and GetMsgStorage finds it there
 * on later requests. Reading a key that was never set gives null, and removing it does nothing.
 */
using System;
using System.Collections;
using System.Web.SessionState;

namespace Common.BaseService
{
	/// <summary>
	/// 保存在会话中的数据缓存对象，每个槽位一张独立的数据表
	/// </summary>
	public class MsgStorage
	{
		//会话中保存缓存对象的键
		private const String KEY_STORAGE = "Cache:MsgStorage:";

		//槽位号 -> 数据表
		private Hashtable slots = new Hashtable();

		public MsgStorage(HttpSessionState session)
		{
			session[KEY_STORAGE] = this;
		}

		/// <summary>
		/// 取得会话中保存的缓存对象，没有时返回null
		/// </summary>
		public static MsgStorage GetMsgStorage(HttpSessionState session)
		{
			return session[KEY_STORAGE] as MsgStorage;
		}

		public void PutValue(int slot, String key, Object keyValue)
		{
			GetSlot(slot)[key] = keyValue;
		}

		public Object GetValue(int slot, String key)
		{
			return GetSlot(slot)[key];
		}

		public void Remove(int slot, String key)
		{
			GetSlot(slot).Remove(key);
		}

		/// <summary>
		/// A slot is made on first use, so reads, writes and removals never meet a missing slot.
		/// </summary>
		private Hashtable GetSlot(int slot)
		{
			if (slots[slot] == null)
				slots[slot] = new Hashtable();

			return (Hashtable) slots[slot];
		}
	}
}
