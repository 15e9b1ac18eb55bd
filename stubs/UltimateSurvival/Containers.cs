// Stand-in for UltimateSurvival's item containers, written from their callers: a loot box, an
// anvil and a smelting station. Each builds its holders once, in Start or in ForceStart,
// whichever comes first, so items restored before its Start stay.
using System.Collections.Generic;
using UnityEngine;

namespace UltimateSurvival
{
	public class LootObject : MonoBehaviour
	{
		[SerializeField] private int m_Capacity = 8;

		public List<ItemHolder> ItemHolders { get; private set; }

		private void Start() { ForceStart(); }

		public void ForceStart()
		{
			if (ItemHolders == null)
				ItemHolders = ItemHolder.Create(m_Capacity);
		}
	}

	public class Anvil : MonoBehaviour
	{
		public ItemHolder InputHolder { get; private set; }
		public ItemHolder ResultHolder { get; private set; }

		/// <summary>
		/// The item in the input holder, if any.
		/// </summary>
		public Item InputItem { get { return InputHolder == null ? null : InputHolder.CurrentItem; } }

		private void Start() { ForceStart(); }

		public void ForceStart()
		{
			if (InputHolder != null)
				return;

			InputHolder = new ItemHolder();
			ResultHolder = new ItemHolder();
		}
	}

	public class SmeltingStation : MonoBehaviour
	{
		[SerializeField] private int m_LootSlotCount = 4;

		public ItemHolder FuelSlot { get; private set; }
		public ItemHolder InputSlot { get; private set; }
		public List<ItemHolder> LootSlots { get; private set; }

		private void Start() { ForceStart(); }

		public void ForceStart()
		{
			if (FuelSlot != null)
				return;

			FuelSlot = new ItemHolder();
			InputSlot = new ItemHolder();
			LootSlots = ItemHolder.Create(m_LootSlotCount);
		}
	}
}
