/*
 * Periodically copies the game state into the CasualData component on the same GameObject and asks
 * it to persist, and on Start pushes that data back into the scene. The saved state covers the
 * clock, player vitals, player pose, inventory slots and every scene object flagged for saving.
 * Start sets the first deadline and restores state through SetValues; Update calls Save once the
 * deadline passes; Save snapshots through GetValues, persists, then moves the deadline.
 * GetSavableInvItem and SetItemHoder are inverses that match saved entries to slots by index, so
 * holder order must be the same when writing and reading.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UltimateSurvival;
using UnityEngine.UI;
using System.Linq;

public class AutoSave : MonoBehaviour {

    /// <summary>
    /// Save always resets the deadline to now plus this value, so a manual Save also postpones the
    /// next autosave: with 60, a manual save at time 100 moves the next one to 160.
    /// </summary>
    [Tooltip("Intervalo em segundos")]
	[SerializeField] private int interval = 60;

	[SerializeField] private TimeOfDay timeOfDay;
	[SerializeField] private PlayerEventHandler player;
    /// <summary>
    /// Non-fixed objects are recreated from the first prefab here whose ID equals the saved ID.
    /// </summary>
    [SerializeField] private SavableObject[] prefabList;

	// Private fields.

	private float nextSave;
    private CasualData casualData;

    // Methods.

    void Start() {
        // SetValues reads this component right away, so whatever it holds at this point is applied
        // to the scene.
        casualData = GetComponent<CasualData>();

		// The first autosave happens one interval after start, not on the first frame.
		nextSave = Time.time + interval;

        SetValues();
	}

	void Update() {
		// Checked every frame; because Save counts from the actual save time, a late frame shifts
		// every later save rather than being caught up.
		if (Time.time >= nextSave) {
            Save();
		}
	}

    /// <summary>
    /// Begins the saving process and sets the next save tick time.
    /// </summary>
    public void Save() {
        // The snapshot must be taken before casualData.Save, or the previous snapshot would be
        // written.
        GetValues();
        casualData.Save();

        nextSave = Time.time + interval;
    }

    /// <summary>
    /// Pairs saved entry j with holder j, so items needs at least as many holders as itemsToAdd has
    /// entries. Entries with Amount 0, which GetSavableInvItem writes for empty slots, leave that
    /// holder untouched. The item is looked up by name in the database, and any saved durability is
    /// applied to the holder's item afterward.
    /// </summary>
    void SetItemHoder(List<SavableInvItem> itemsToAdd, List<ItemHolder> items) {
        SavableInvItem invItem;
        ItemData itemData;
        int i;
        ItemProperty.Float durability;

        for (int j = 0; j < itemsToAdd.Count(); j++)
        {
            invItem = itemsToAdd[j];
            if (invItem.Amount > 0) {
                if (InventoryController.Instance.Database.FindItemByName(invItem.Name, out itemData))
                {
                    items[j].TryAddItem(
                        itemData,
                        invItem.Amount,
                        out i
                    );
                }
                // The Durability value is read, only Current is replaced by the saved number, and
                // the result is written back with SetValue, so its other fields stay as read.
                if (invItem.Durability != null) {
                    durability = items[j].CurrentItem.GetPropertyValue("Durability").Float;
                    durability.Current = (float)invItem.Durability;
                    items[j].CurrentItem.GetPropertyValue("Durability").SetValue(ItemProperty.Type.Float, durability);
                }
            }
        }
    }

    /// <summary>
    /// Restores in order: clock, vitals, player transform, the three slot lists, then scene
    /// objects.
    /// </summary>
    void SetValues() {
        timeOfDay.CurrentHour = casualData.CurrentHour;

        player.Health.Set(casualData.Health);
        player.Hunger.Set(casualData.Hunger);
        player.Stamina.Set(casualData.Stamina);
        player.Thirst.Set(casualData.Thirst);

        player.gameObject.transform.position = new Vector3(
            casualData.PlayerPosX,
            casualData.PlayerPosY,
            casualData.PlayerPosZ
        );
        player.gameObject.transform.rotation = Quaternion.Euler(
            casualData.PlayerRotX,
            casualData.PlayerRotY,
            casualData.PlayerRotZ
        );

        // Each saved list goes back into the controller's matching holder list by index.
        SetItemHoder(casualData.InventoryCollection, InventoryController.Instance.SetInventoryCollection);
        SetItemHoder(casualData.HotbarCollection, InventoryController.Instance.SetHotbarCollection);
        SetItemHoder(casualData.EquipmentHolders, InventoryController.Instance.SetEquipmentHolders);

        GameObject carsParent = null;
        GameObject buildingParent = null;
        GameObject objectsParent = null;

        GameObject objSaved = null;

        LootObject objectSaved;
        SavableObject objectPrefab;
        List<ItemHolder> itens;
        
        // Group parents are found by name or created if missing; a newly created Building parent
        // also gets a BuildingHolder component.
        carsParent = GameObject.Find("Cars");
        if (!carsParent) carsParent = new GameObject("Cars");
		
        buildingParent = GameObject.Find("Building");
        if (!buildingParent) buildingParent = new GameObject("Building", typeof(Building.BuildingHolder));
        
        objectsParent = GameObject.Find("Objects");
        if (!objectsParent) objectsParent = new GameObject("Objects");

        // Taken before any instantiation, so objects created below are never candidates for the
        // FixID lookup.
        IEnumerable<SavableObject> objectsToSave = FindObjectsOfType<SavableObject>();

        foreach (Savable item in casualData.ItemsList) {
            // Fixed objects are not instantiated: the first scene object with an equal FixID is
            // flagged for saving and moved, and the entry is skipped if none matches.
            if (item.FixObject) {
                SavableObject objNoPrefab = objectsToSave.FirstOrDefault(i => i.FixID.Equals(item.FixID));
                if (objNoPrefab) {
                    objNoPrefab.Save = true;
                    objNoPrefab.transform.position = new Vector3(item.PosX, item.PosY, item.PosZ);
                    objNoPrefab.transform.rotation = Quaternion.Euler(item.RotX, item.RotY, item.RotZ);
                }
            } else {
                objectPrefab = prefabList.FirstOrDefault(i => i.ID == item.ID);

                objSaved = Instantiate(objectPrefab.gameObject, new Vector3(item.PosX, item.PosY, item.PosZ), Quaternion.Euler(item.RotX, item.RotY, item.RotZ));
                
                // ID ranges pick the parent: below 100 goes to Cars, 100 to 499 to Building, 500
                // and above to Objects; ID 250, for example, ends under Building.
                if (item.ID < 100) {
                    objSaved.transform.parent = carsParent.transform;
                } else if (item.ID < 500) {
                    objSaved.transform.parent = buildingParent.transform;
                } else {
                    objSaved.transform.parent = objectsParent.transform;
                }
                // Flagging the copy makes the next GetValues include it again.
                objSaved.GetComponent<SavableObject>().Save = true;

                objectSaved = objSaved.GetComponent<LootObject>();
                if (objectSaved) {
                    // A freshly instantiated object has not run Start yet, so ForceStart sets up
                    // the holders before they are filled.
                    if (objectSaved.ItemHolders == null) {
                        objectSaved.ForceStart();
                    }
                    SetItemHoder(item.itensInv, objectSaved.ItemHolders);
                }

                Anvil anvilObject = objSaved.GetComponent<Anvil>();
                if (anvilObject) {
                    if (anvilObject.InputItem == null) {
                        anvilObject.ForceStart();
                    }
                    // Input then Result, the same order GetValues writes them in.
                    itens = new List<ItemHolder>();
                    itens.Add(anvilObject.InputHolder);
                    itens.Add(anvilObject.ResultHolder);
                    SetItemHoder(item.itensInv, itens);
                }

                SmeltingStation smeltingStationObject = objSaved.GetComponent<SmeltingStation>();
                if (smeltingStationObject) {
                    if (smeltingStationObject.FuelSlot == null) {
                        smeltingStationObject.ForceStart();
                    }
                    // Fuel, input, then loot slots, the same order GetValues writes them in.
                    itens = new List<ItemHolder>();
                    itens.Add(smeltingStationObject.FuelSlot);
                    itens.Add(smeltingStationObject.InputSlot);
                    itens.AddRange(smeltingStationObject.LootSlots);
                    SetItemHoder(item.itensInv, itens);
                }
            }
        }
    }

    /// <summary>
    /// An empty holder yields an empty name, amount 0 and null durability, which SetItemHoder skips
    /// on load; durability is recorded only when the item has that property.
    /// </summary>
    SavableInvItem GetSavableInvItem(ItemHolder item) {
        SavableInvItem invItem = new SavableInvItem(string.Empty, 0, null);
        if (item.HasItem) {
            invItem.Amount = item.CurrentItem.CurrentInStack;
            invItem.Name = item.CurrentItem.Name;
            if (item.CurrentItem.HasProperty("Durability")) {
                invItem.Durability = item.CurrentItem.GetPropertyValue("Durability").Float.Current;
            }
        }
        return invItem;
    }

    void GetValues() {
        casualData.CurrentHour = timeOfDay.CurrentHour;

        casualData.Health = player.Health.Get();
        casualData.Hunger = player.Hunger.Get();
        casualData.Stamina = player.Stamina.Get();
        casualData.Thirst = player.Thirst.Get();

        casualData.PlayerPosX = player.gameObject.transform.position.x;
        casualData.PlayerPosY = player.gameObject.transform.position.y;
        casualData.PlayerPosZ = player.gameObject.transform.position.z;

        // Stored as Euler angles in degrees and rebuilt with Quaternion.Euler in SetValues.
        casualData.PlayerRotX = player.gameObject.transform.eulerAngles.x;
        casualData.PlayerRotY = player.gameObject.transform.eulerAngles.y;
        casualData.PlayerRotZ = player.gameObject.transform.eulerAngles.z;

        // One entry per holder, empty ones included, so each item keeps its slot index.
        casualData.InventoryCollection = InventoryController.Instance.SetInventoryCollection.Select(i => GetSavableInvItem(i)).ToList();
        casualData.HotbarCollection = InventoryController.Instance.SetHotbarCollection.Select(i => GetSavableInvItem(i)).ToList();
        casualData.EquipmentHolders = InventoryController.Instance.SetEquipmentHolders.Select(i => GetSavableInvItem(i)).ToList();

        // Rebuilt from scratch on every save, so objects whose Save flag is off are dropped.
        casualData.ItemsList = new List<Savable>();

        Savable savable;
        LootObject lootObject;

        RCC_EnterExitCar enter;
        CarLod car;
        foreach (SavableObject obj in FindObjectsOfType<SavableObject>()) {
            if (obj.Save) {
                // Any object with CarLod has ExitCar called and its SphereCollider disabled before
                // its transform is recorded.
                car = obj.GetComponent<CarLod>();
                if (car) {
                    car.ExitCar();
                    car.GetComponent<SphereCollider>().enabled = false;
                }

                enter = obj.GetComponentInChildren<RCC_EnterExitCar>();
                // When the player is inside this vehicle, the player pose recorded above is
                // replaced with the vehicle's getOutPosition transform, so loading places the
                // player there.
                if (enter && enter.isPlayerIn) {
                    casualData.PlayerPosX = enter.getOutPosition.position.x;
                    casualData.PlayerPosY = enter.getOutPosition.position.y;
                    casualData.PlayerPosZ = enter.getOutPosition.position.z;

                    casualData.PlayerRotX = enter.getOutPosition.eulerAngles.x;
                    casualData.PlayerRotY = enter.getOutPosition.eulerAngles.y;
                    casualData.PlayerRotZ = enter.getOutPosition.eulerAngles.z;
                }

                savable = new Savable();

                savable.PosX = obj.gameObject.transform.position.x;
                savable.PosY = obj.gameObject.transform.position.y;
                savable.PosZ = obj.gameObject.transform.position.z;

                savable.RotX = obj.gameObject.transform.eulerAngles.x;
                savable.RotY = obj.gameObject.transform.eulerAngles.y;
                savable.RotZ = obj.gameObject.transform.eulerAngles.z;

                savable.ID = obj.ID;

                savable.FixObject = obj.FixObject;
                savable.FixID = obj.FixID;

                // If an object carries more than one of these components, the later block replaces
                // itensInv; Anvil and SmeltingStation orders match those read in SetValues.
                lootObject = obj.GetComponent<LootObject>();
                if (lootObject) {
                    savable.itensInv = lootObject.ItemHolders.Select(i => GetSavableInvItem(i)).ToList();
                }

                Anvil anvilObject = obj.GetComponent<Anvil>();
                if (anvilObject) {
                    savable.itensInv = new List<SavableInvItem>();
                    savable.itensInv.Add(GetSavableInvItem(anvilObject.InputHolder));
                    savable.itensInv.Add(GetSavableInvItem(anvilObject.ResultHolder));
                }

                SmeltingStation smeltingStationObject = obj.GetComponent<SmeltingStation>();
                if (smeltingStationObject) {
                    savable.itensInv = new List<SavableInvItem>();
                    savable.itensInv.Add(GetSavableInvItem(smeltingStationObject.FuelSlot));
                    savable.itensInv.Add(GetSavableInvItem(smeltingStationObject.InputSlot));
                    savable.itensInv.AddRange(smeltingStationObject.LootSlots.Select(i => GetSavableInvItem(i)));                    
                }

                // Flagged objects without loot, anvil or smelting components are still stored,
                // with only transform, ID and fix data.
                casualData.ItemsList.Add(savable);
            }
        }
    }
}
