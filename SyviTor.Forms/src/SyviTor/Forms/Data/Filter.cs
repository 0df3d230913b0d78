/*
 * Named filter items, each a value with its own on/off flag, held in a hashtable that concrete
 * subclasses fill.
 */
using System;
using System.Collections;

namespace SyviTor.Forms.Data
{
	[Serializable]
	public class FilterItem
	{
		public bool Use;
		public Object Value;
	}

	[Serializable]
	public abstract class FilterConditions
	{
		protected Hashtable m_Items;

		/// <summary>
		/// The whole set counts as active as soon as one item is switched on.
		/// </summary>
		public bool Use
		{
			get
			{
				foreach (DictionaryEntry item in m_Items)
				{
					FilterItem filterItem = (FilterItem)item.Value;
					if (filterItem.Use)
					{
						return true;
					}
				}
				return false;
			}
		}

		/// <summary>
		/// Reading an unknown name returns null instead of throwing, and setting replaces an
		/// existing entry or adds a new one.
		/// </summary>
		public FilterItem this[string name]
		{
			get
			{
				if (m_Items.ContainsKey(name))
				{
					return (FilterItem)m_Items[name];
				}
				else
					return null;
			}
			set
			{
				if (m_Items.ContainsKey(name))
				{
					m_Items[name] = value;
				}
				else
				{
					m_Items.Add(name, value);
				}
			}
		}

		public FilterConditions()
		{
			m_Items = new Hashtable();
		}
	} // public abstract class FilterConditions
}
