/*
 * Holds one save's state as serialized fields read and written by AutoSave, inheriting persistence
 * from Core.Data with the file name and key prefix given here. LoadDefault fills in the new-game
 * state.
 */
using System.Collections.Generic;
using UnityEngine;

public class CasualData : Core.Data {
	// Fields.

	[SerializeField] private bool played;

	// In-game clock.
	[SerializeField] private int currentHour;

	/// <summary>
	/// Values taken from and given to the player's stat Get and Set calls.
	/// </summary>
	[SerializeField]
	private float health,
		hunger,
		stamina,
		thirst;

	/// <summary>
	/// Position in world units and rotation as Euler angles in degrees, taken from the player
	/// transform or a vehicle exit point.
	/// </summary>
	[SerializeField]
	private float playerPosX,
		playerPosY,
		playerPosZ,
		playerRotX,
		playerRotY,
		playerRotZ;

	/// <summary>
	/// Index j of each list belongs to holder j of the matching controller collection; Amount 0
	/// marks an empty slot.
	/// </summary>
	[SerializeField] private List<SavableInvItem> inventoryCollection;
	[SerializeField] private List<SavableInvItem> hotbarCollection;
	[SerializeField] private List<SavableInvItem> equipmentHolders;

	/// <summary>
	/// One entry per saved scene object; fixed entries are matched by FixID on load, the others by
	/// prefab ID.
	/// </summary>
	[SerializeField] private List<Savable> itemsList;

	// Properties.

	public bool Played {
		get { return played; }
		set { played = value; }
	}

	public int CurrentHour {
		get { return currentHour; }
		set { currentHour = value; }
	}

	public float Health {
		get { return health; }
		set { health = value; }
	}

	public float Hunger {
		get { return hunger; }
		set { hunger = value; }
	}

	public float Stamina {
		get { return stamina; }
		set { stamina = value; }
	}

	public float Thirst {
		get { return thirst; }
		set { thirst = value; }
	}

	public float PlayerPosX {
		get { return playerPosX; }
		set { playerPosX = value; }
	}

	public float PlayerPosY {
		get { return playerPosY; }
		set { playerPosY = value; }
	}

	public float PlayerPosZ {
		get { return playerPosZ; }
		set { playerPosZ = value; }
	}

	public float PlayerRotX {
		get { return playerRotX; }
		set { playerRotX = value; }
	}

	public float PlayerRotY {
		get { return playerRotY; }
		set { playerRotY = value; }
	}

	public float PlayerRotZ {
		get { return playerRotZ; }
		set { playerRotZ = value; }
	}

	public List<SavableInvItem> InventoryCollection {
		get { return inventoryCollection; }
		set { inventoryCollection = value; }
	}

	public List<SavableInvItem> HotbarCollection {
		get { return hotbarCollection; }
		set { hotbarCollection = value; }
	}

	public List<SavableInvItem> EquipmentHolders {
		get { return equipmentHolders; }
		set { equipmentHolders = value; }
	}

    public List<Savable> ItemsList
    {
        get
        {
            return itemsList;
        }

        set
        {
            itemsList = value;
        }
    }

    // Methods.


    /// <summary>
    /// Returns the filename where the data will be saved.
    /// </summary>
    protected override string FileName {
		get { return "AraucariaAngustifolia"; }
	}

	/// <summary>
	/// Returns the prefix to the PlayerPrefs key used to store the data.
	/// </summary>
	protected override string Prefix {
		get { return "Casual_"; }
	}

	/// <summary>
	/// This should load default data, as if the game is being played for the very first time.
	/// </summary>
	public override void LoadDefault() {
		// Because SetItemHoder loops only over the saved entries, these defaults fill the first
		// seven inventory and first four hotbar holders and leave the rest as they are. The empty
		// equipment list leaves equipment holders untouched, and the empty itemsList means no
		// objects are instantiated and no fixed object is flagged on load.
		played = false;

		// The in-game clock starts at hour 9.
		currentHour = 9;
		// Health starts at 250, while hunger, stamina and thirst start at 100.
		health = 250f;
		hunger = 100f;
		stamina = 100f;
		thirst = 100f;

		// The player starts at this fixed position with zero rotation.
		playerPosX = 1372.6f;
		playerPosY = 22.75f;
		playerPosZ = 588.51f;
		playerRotX = 0f;
		playerRotY = 0f;
		playerRotZ = 0f;

		inventoryCollection = new List<SavableInvItem>();
        // A null durability makes SetItemHoder leave each item's durability as the database gives
        // it.
        inventoryCollection.Add(new SavableInvItem("Log", 512, null));
        inventoryCollection.Add(new SavableInvItem("Plank", 512, null));
        inventoryCollection.Add(new SavableInvItem("Metal Fragment", 250, null));
        inventoryCollection.Add(new SavableInvItem("Sleeping Bag", 1, null));
        inventoryCollection.Add(new SavableInvItem("Pickaxe", 1, null));
        inventoryCollection.Add(new SavableInvItem("Water Bottle", 100, null));
        inventoryCollection.Add(new SavableInvItem("Cooked Meat", 50, null));

        hotbarCollection = new List<SavableInvItem>();
        hotbarCollection.Add(new SavableInvItem("Building Plan", 1, null));
        hotbarCollection.Add(new SavableInvItem("Stone Hatchet", 1, null));
        hotbarCollection.Add(new SavableInvItem("Wooden Bow", 1, null));
        hotbarCollection.Add(new SavableInvItem("Axe", 1, null));

        equipmentHolders = new List<SavableInvItem>();

        itemsList = new List<Savable>();
    }
}
