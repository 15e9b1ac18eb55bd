// Stand-in for UltimateSurvival's inventory, written from its callers: the controller with its
// item database and its lists of holders, the holders and the items they hold, item definitions
// and their properties.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace UltimateSurvival
{
	public class InventoryController : MonoSingleton<InventoryController>
	{
		[SerializeField] private ItemDatabase m_Database;
		[SerializeField] private int m_InventorySize = 24;
		[SerializeField] private int m_HotbarSize = 6;
		[SerializeField] private int m_EquipmentSize = 4;

		public ItemDatabase Database { get { return m_Database; } }

		public List<ItemHolder> SetInventoryCollection { get; private set; }
		public List<ItemHolder> SetHotbarCollection { get; private set; }
		public List<ItemHolder> SetEquipmentHolders { get; private set; }

		/// <summary>
		/// The inventory window is closed until the player opens it.
		/// </summary>
		public bool IsClosed { get; set; } = true;

		// Built in Awake, so the holders are there for any script's Start.
		private void Awake()
		{
			SetInventoryCollection = ItemHolder.Create(m_InventorySize);
			SetHotbarCollection = ItemHolder.Create(m_HotbarSize);
			SetEquipmentHolders = ItemHolder.Create(m_EquipmentSize);
		}
	}

	public class ItemDatabase : ScriptableObject
	{
		[SerializeField] private List<ItemData> m_Items = new List<ItemData>();

		public List<ItemData> Items { get { return m_Items; } }

		public bool FindItemByName(string name, out ItemData itemData)
		{
			itemData = m_Items.FirstOrDefault(i => i.Name == name);
			return itemData != null;
		}
	}

	[Serializable]
	public class ItemData
	{
		[SerializeField] private string m_Name;
		[SerializeField] private int m_StackSize;
		[SerializeField] private List<ItemProperty.Value> m_PropertyValues;

		public ItemData(string name, int stackSize, params ItemProperty.Value[] propertyValues)
		{
			m_Name = name;
			m_StackSize = stackSize;
			m_PropertyValues = propertyValues.ToList();
		}

		public string Name { get { return m_Name; } }
		public int StackSize { get { return m_StackSize; } }
		public List<ItemProperty.Value> PropertyValues { get { return m_PropertyValues; } }
	}

	public class ItemProperty
	{
		public enum Type { Float }

		[Serializable]
		public struct Float
		{
			public float Current;
		}

		[Serializable]
		public class Value
		{
			[SerializeField] private string m_Name;
			[SerializeField] private Type m_Type;
			[SerializeField] private Float m_Float;

			public Value(string name, float current)
			{
				m_Name = name;
				m_Float.Current = current;
			}

			public string Name { get { return m_Name; } }
			public Float Float { get { return m_Float; } }

			public void SetValue(Type type, Float value)
			{
				m_Type = type;
				m_Float = value;
			}
		}
	}

	/// <summary>
	/// One stack of an item, with its own copy of the item's properties.
	/// </summary>
	public class Item
	{
		private readonly ItemData m_Data;
		private readonly List<ItemProperty.Value> m_PropertyValues;

		public Item(ItemData data)
		{
			m_Data = data;
			m_PropertyValues = data.PropertyValues.Select(p => new ItemProperty.Value(p.Name, p.Float.Current)).ToList();
		}

		public ItemData Data { get { return m_Data; } }
		public string Name { get { return m_Data.Name; } }
		public int CurrentInStack { get; set; }

		public bool HasProperty(string name) { return m_PropertyValues.Any(p => p.Name == name); }

		public ItemProperty.Value GetPropertyValue(string name) { return m_PropertyValues.FirstOrDefault(p => p.Name == name); }

		public override string ToString() { return Name + " x" + CurrentInStack + string.Concat(m_PropertyValues.Select(p => " " + p.Name + "=" + p.Float.Current)); }
	}

	public class ItemHolder
	{
		public Item CurrentItem { get; private set; }

		public bool HasItem { get { return CurrentItem != null; } }

		/// <summary>
		/// Adds what fits of the amount, up to the item's stack size; a holder takes one kind of item.
		/// </summary>
		public bool TryAddItem(ItemData itemData, int amount, out int added)
		{
			added = 0;
			if (HasItem && CurrentItem.Data != itemData)
				return false;

			if (!HasItem)
				CurrentItem = new Item(itemData);
			added = Math.Max(0, Math.Min(amount, itemData.StackSize - CurrentItem.CurrentInStack));
			CurrentItem.CurrentInStack += added;
			if (CurrentItem.CurrentInStack == 0)
				CurrentItem = null;

			return added > 0;
		}

		public override string ToString() { return HasItem ? CurrentItem.ToString() : "(empty)"; }

		internal static List<ItemHolder> Create(int count)
		{
			return Enumerable.Range(0, count).Select(i => new ItemHolder()).ToList();
		}
	}
}
