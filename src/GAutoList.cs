using System;
using System.Collections.Generic;

namespace SydeDex
{
	/// <summary>
	/// A list of an account's settings that tells the account when an entry is added or removed.
	/// </summary>
	public class GAutoList<T> : List<T>
	{
		/// <summary>
		/// Raised after Add, with the list as sender.
		/// </summary>
		public event EventHandler OnAdd;
		/// <summary>
		/// Raised after Remove took an entry out, with the list as sender.
		/// </summary>
		public event EventHandler OnRemove;

		/// <summary>
		/// Adds the entry, then raises OnAdd.
		/// </summary>
		public new void Add(T item)
		{
			base.Add(item);
			OnAdd?.Invoke(this, EventArgs.Empty);
		}

		/// <summary>
		/// Removes the entry, then raises OnRemove when it was there.
		/// </summary>
		public new bool Remove(T item)
		{
			bool removed = base.Remove(item);
			if (removed)
			{
				OnRemove?.Invoke(this, EventArgs.Empty);
			}
			return removed;
		}
	}
}
