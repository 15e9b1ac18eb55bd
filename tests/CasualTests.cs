/*
 * Plays through the Casual scene: the defaults of a first run, what AutoSave writes and restores,
 * the pause and quit flow of the in-game menu, and objects that respond to the clock, to keys and
 * to trigger zones. Tests change the player's stats, the inventory singleton or placed prefabs.
 * Then they either save and load the scene again, or step frames and check what changed. Placed
 * objects come from AutoSave's prefab list by ID and are flagged for saving, which is what brings
 * them back after a reload.
 */
using System.Linq;
using UltimateSurvival;
using UnityEngine;
using Xunit;

public class CasualTests : GameTest
{
	/// <summary>
	/// The PlayerEventHandler on the object named Player, looked up again after every Load.
	/// </summary>
	private static PlayerEventHandler Player() { return Find<PlayerEventHandler>("Player"); }

	private static InventoryController Inventory() { return InventoryController.Instance; }

	/// <summary>
	/// Looks the item up in the inventory database by name and fails the test if it is missing.
	/// Then it asks the holder to take the amount. The count actually added is thrown away, so a
	/// holder that takes less is not caught here.
	/// </summary>
	private static void Add(ItemHolder holder, string item, int amount)
	{
		ItemData data;
		Assert.True(Inventory().Database.FindItemByName(item, out data));
		int added;
		holder.TryAddItem(data, amount, out added);
	}

	/// <summary>
	/// Picks the one prefab in AutoSave's prefabList with the given ID; Single throws if none or
	/// several match. It places a copy at position, turned 45 degrees about Y, and sets Save so
	/// that AutoSave writes it. Those 45 degrees are checked on the smelting station after the
	/// reload.
	/// </summary>
	private static GameObject Place(int id, Vector3 position)
	{
		SavableObject prefab = Get<SavableObject[]>(Find<AutoSave>("Manager"), "prefabList").Single(p => p.ID == id);
		GameObject placed = Object.Instantiate(prefab.gameObject, position, Quaternion.Euler(0f, 45f, 0f));
		placed.GetComponent<SavableObject>().Save = true;
		return placed;
	}

	private static Collider PlayerCollider() { return Find<Collider>("Player"); }

	[Fact]
	public void AFirstRunStartsFromTheDefaults()
	{
		Load("Casual");
		// A first run starts at hour 9, with health 250 and hunger, stamina and thirst at 100, the
		// player at (1372.6, _, 588.51) and a fixed starting inventory in which slot 7 is empty.
		Assert.Equal(9, Find<TimeOfDay>("TimeOfDay").CurrentHour);
		Assert.Equal(new[] { 250f, 100f, 100f, 100f }, new[] { Player().Health.Get(), Player().Hunger.Get(), Player().Stamina.Get(), Player().Thirst.Get() });
		Assert.Equal(1372.6f, Player().transform.position.x, 3);
		Assert.Equal(588.51f, Player().transform.position.z, 3);
		Assert.Equal("Log x512", Inventory().SetInventoryCollection[0].ToString());
		Assert.Equal("Cooked Meat x50", Inventory().SetInventoryCollection[6].ToString());
		Assert.False(Inventory().SetInventoryCollection[7].HasItem);
		Assert.Equal("Stone Hatchet x1 Durability=100", Inventory().SetHotbarCollection[1].ToString());
		// GameObject's implicit bool makes the && fail if any one of the three parent objects is
		// missing.
		Assert.True(GameObject.Find("Cars") && GameObject.Find("Building") && GameObject.Find("Objects"));
	}

	[Fact]
	public void TheSaveIsRestoredWhenTheSceneIsPlayedAgain()
	{
		Load("Casual");
		Find<TimeOfDay>("TimeOfDay").CurrentHour = 20;
		Player().Health.Set(120f);
		Player().Thirst.Set(30f);
		Player().transform.position = new Vector3(10f, 2f, 30f);
		Player().transform.rotation = Quaternion.Euler(0f, 90f, 0f);
		// The Float of the slot 4 item's Durability is read, set to 40 and written back through
		// SetValue. After the reload, slot 4 reads Durability=40.
		ItemProperty.Value durability = Inventory().SetInventoryCollection[4].CurrentItem.GetPropertyValue("Durability");
		ItemProperty.Float worn = durability.Float;
		worn.Current = 40f;
		durability.SetValue(ItemProperty.Type.Float, worn);
		Add(Inventory().SetEquipmentHolders[2], "Axe", 1);

		// IDs 500, 501 and 502 are a loot box, an anvil and a smelting station, as the names after
		// the reload show. ForceStart runs on each before items go into its holders.
		GameObject loot = Place(500, new Vector3(1f, 0f, 1f));
		loot.GetComponent<LootObject>().ForceStart();
		Add(loot.GetComponent<LootObject>().ItemHolders[1], "Log", 20);
		GameObject anvil = Place(501, new Vector3(2f, 0f, 2f));
		anvil.GetComponent<Anvil>().ForceStart();
		Add(anvil.GetComponent<Anvil>().ResultHolder, "Pickaxe", 1);
		GameObject smelter = Place(502, new Vector3(3f, 0f, 3f));
		smelter.GetComponent<SmeltingStation>().ForceStart();
		Add(smelter.GetComponent<SmeltingStation>().FuelSlot, "Log", 5);
		Add(smelter.GetComponent<SmeltingStation>().LootSlots[2], "Metal Fragment", 7);
		// IDs 100 and 1 are placed too. Objects holds only the three stations after the reload,
		// and a Building(Clone) is checked under Building.
		Place(100, new Vector3(4f, 0f, 4f));
		Place(1, new Vector3(5f, 0f, 5f));
		GameObject fixedCar = GameObject.Find("FixedCar");
		// FixedCar is part of the scene; setting Save makes its moved position persist.
		fixedCar.GetComponent<SavableObject>().Save = true;
		fixedCar.transform.position = new Vector3(50f, 0f, 60f);
		Host.Frame(FrameTime);
		// After this Save, the car's SphereCollider is disabled.
		Find<AutoSave>("Manager").Save();
		Assert.False(fixedCar.GetComponent<SphereCollider>().enabled);

		// Loading the scene again restores from the save instead of the defaults.
		Load("Casual");
		Assert.Equal(20, Find<TimeOfDay>("TimeOfDay").CurrentHour);
		Assert.Equal(new[] { 120f, 30f }, new[] { Player().Health.Get(), Player().Thirst.Get() });
		Assert.Equal("(10.0, 2.0, 30.0)", Player().transform.position.ToString());
		Assert.Equal(90f, Player().transform.eulerAngles.y, 3);
		Assert.Equal("Pickaxe x1 Durability=40", Inventory().SetInventoryCollection[4].ToString());
		Assert.Equal("Axe x1 Durability=100", Inventory().SetEquipmentHolders[2].ToString());

		Transform objects = GameObject.Find("Objects").transform;
		// The restored stations come back as children of Objects in the order they were placed.
		Assert.Equal(new[] { "LootBox(Clone)", "Anvil(Clone)", "SmeltingStation(Clone)" }, Enumerable.Range(0, objects.childCount).Select(i => objects.GetChild(i).name));
		Assert.Equal("Log x20", objects.GetChild(0).GetComponent<LootObject>().ItemHolders[1].ToString());
		Assert.False(objects.GetChild(0).GetComponent<LootObject>().ItemHolders[0].HasItem);
		// The anvil result reads Durability=100, since only the slot 4 inventory item was worn
		// down to 40.
		Assert.Equal("Pickaxe x1 Durability=100", objects.GetChild(1).GetComponent<Anvil>().ResultHolder.ToString());
		Assert.Equal("Log x5", objects.GetChild(2).GetComponent<SmeltingStation>().FuelSlot.ToString());
		Assert.Equal("Metal Fragment x7", objects.GetChild(2).GetComponent<SmeltingStation>().LootSlots[2].ToString());
		Assert.Equal("(3.0, 0.0, 3.0)", objects.GetChild(2).position.ToString());
		Assert.Equal(45f, objects.GetChild(2).eulerAngles.y, 3);
		Assert.Equal("Building(Clone)", GameObject.Find("Building").transform.GetChild(0).name);
		Assert.True(GameObject.Find("Building").GetComponent<UltimateSurvival.Building.BuildingHolder>());

		Transform car = GameObject.Find("Cars").transform.GetChild(0);
		// Entering the restored car's trigger shows the full car model and hides chassi. FixedCar
		// keeps both its moved position and its Save flag.
		Host.Trigger(PlayerCollider(), car.gameObject, true);
		Assert.True(car.FindChild("car").gameObject.activeSelf);
		Assert.False(car.FindChild("chassi").gameObject.activeSelf);
		Assert.Equal("(50.0, 0.0, 60.0)", GameObject.Find("FixedCar").transform.position.ToString());
		Assert.True(GameObject.Find("FixedCar").GetComponent<SavableObject>().Save);
	}

	[Fact]
	public void AutoSaveWritesEveryIntervalAndAPlayerInACarAtItsExitPoint()
	{
		Load("Casual");
		CasualData data = Find<CasualData>("Manager");
		GameObject fixedCar = GameObject.Find("FixedCar");
		fixedCar.GetComponent<SavableObject>().Save = true;
		// The player enters FixedCar and isPlayerIn is set on the RCC_EnterExitCar named car, so
		// the save has to take the car's exit point as the player's position.
		Host.Trigger(PlayerCollider(), fixedCar, true);
		Find<RCC_EnterExitCar>("car").isPlayerIn = true;
		// At 58 of run time nothing has been written yet and the data still holds hour 9. By 61
		// the interval has passed, and the data holds the live hour and X 1378, the exit point
		// rather than the player's own 1372.6.
		Run(58f);
		Assert.Equal(9, data.CurrentHour);

		Run(3f);
		Assert.Equal(Find<TimeOfDay>("TimeOfDay").CurrentHour, data.CurrentHour);
		Assert.Equal(1378f, data.PlayerPosX, 3);

		// Reloading places the player at the saved exit point, at the saved hour 15.
		Load("Casual");
		Assert.Equal(15, Find<TimeOfDay>("TimeOfDay").CurrentHour);
		Assert.Equal("(1378.0, 22.8, 600.0)", Player().transform.position.ToString());
	}

	[Fact]
	public void ThePauseMenuSavesMutesAndStopsTimeUntilResumed()
	{
		// timeScale is set to 0.5 before loading, so that Resume can be seen restoring the earlier
		// scale rather than 1.
		Time.timeScale = 0.5f;
		Load("Casual");
		CasualData data = Find<CasualData>("Manager");
		Player().transform.position = new Vector3(5f, 5f, 5f);
		// Escape does nothing while the inventory is open.
		Inventory().IsClosed = false;
		Press(KeyCode.Escape);
		Assert.False(InGameMenu.IsOpen);

		// With the inventory closed, Escape opens the menu and saves (PlayerPosX becomes 5). It
		// also frees and shows the cursor, pauses audio and sets timeScale to 0.
		Inventory().IsClosed = true;
		Press(KeyCode.Escape);
		Assert.True(InGameMenu.IsOpen);
		Assert.Equal(5f, data.PlayerPosX);
		Assert.True(GameObject.Find("panelMenu") != null);
		Assert.True(Cursor.visible);
		Assert.Equal(CursorLockMode.None, Cursor.lockState);
		Assert.True(AudioListener.pause);
		Assert.Equal(0f, Time.timeScale);

		// Escape while the menu is open does not save again, so the player's move to 7 is not
		// written.
		Player().transform.position = new Vector3(7f, 7f, 7f);
		Press(KeyCode.Escape);
		Assert.Equal(5f, data.PlayerPosX);

		// Resume reverses each step: the menu closes, the cursor is hidden and locked, audio
		// resumes and timeScale returns to 0.5.
		Click("buttonResume");
		Assert.False(InGameMenu.IsOpen);
		Assert.True(GameObject.Find("panelMenu") == null);
		Assert.False(Cursor.visible);
		Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
		Assert.False(AudioListener.pause);
		Assert.Equal(0.5f, Time.timeScale);
	}

	[Fact]
	public void QuitBringsTimeBackAndLoadsTheMainMenuBehindTheBar()
	{
		Load("Casual");
		// Quit sets timeScale back to 1 from the menu's 0 and shows loadingPanel. MainMenu is the
		// active scene within 0.2.
		Press(KeyCode.Escape);
		Click("buttonQuit");
		Assert.Equal(1f, Time.timeScale);
		Assert.True(GameObject.Find("loadingPanel") != null);
		Run(0.2f);
		Assert.Equal("MainMenu", Host.SceneName);
	}

	[Fact]
	public void TheStreetLightFollowsTheClock()
	{
		Load("Casual");
		Light lamp = Find<Light>("Lamp");
		Material lights = Get<Material>(Find<StreetLightController>("StreetLight"), "materialLights");
		TimeOfDay clock = Find<TimeOfDay>("TimeOfDay");
		// At the default hour 9 the lamp is off and the emission colour is black.
		Assert.False(lamp.enabled);
		Assert.Equal(Color.black, lights.GetColor("_EmissionColor"));

		// The lamp is on at hour 19 and still on at 2, since the night runs past midnight, and off
		// again by 6.
		clock.CurrentHour = 19;
		Host.Frame(FrameTime);
		Assert.True(lamp.enabled);
		Assert.Equal(Color.white, lights.GetColor("_EmissionColor"));
		clock.CurrentHour = 2;
		Host.Frame(FrameTime);
		Assert.True(lamp.enabled);
		clock.CurrentHour = 6;
		Host.Frame(FrameTime);
		Assert.False(lamp.enabled);

		// With StopTime set, a change to hour 19 does not switch the lamp on. The saved hour 21
		// does switch it on when the scene loads again.
		clock.StopTime = true;
		clock.CurrentHour = 19;
		Host.Frame(FrameTime);
		Assert.False(lamp.enabled);

		clock.CurrentHour = 21;
		Find<AutoSave>("Manager").Save();
		Load("Casual");
		Assert.True(Find<Light>("Lamp").enabled);
	}

	[Fact]
	public void ThePoliceSirenAndLightsAnswerHAndJ()
	{
		Load("Casual");
		AudioSource horn = Find<AudioSource>("PoliceCar");
		Renderer right = Find<Renderer>("sirenRight"), left = Find<Renderer>("sirenLeft");
		Assert.False(horn.isPlaying);
		Assert.Equal(Color.black, left.material.GetColor("_EmissionColor"));

		// H starts the horn and the siren lights. While they run, right and left differ, and the
		// right lamp has changed colour after 0.33.
		Press(KeyCode.H);
		Assert.True(horn.isPlaying);
		Color first = right.material.GetColor("_EmissionColor");
		Assert.NotEqual(first, left.material.GetColor("_EmissionColor"));
		Run(0.33f);
		Assert.NotEqual(first, right.material.GetColor("_EmissionColor"));

		// A J press while the siren runs leaves the lights on, with the right lamp back on its
		// first colour after 0.33.
		Press(KeyCode.J);
		Run(0.33f);
		Assert.Equal(first, right.material.GetColor("_EmissionColor"));

		// H again stops the horn and turns both lamps black.
		Press(KeyCode.H);
		Run(0.33f);
		Assert.False(horn.isPlaying);
		Assert.Equal(new[] { Color.black, Color.black }, new[] { right.material.GetColor("_EmissionColor"), left.material.GetColor("_EmissionColor") });

		// With the horn off, J alone starts the lights, and a second J turns them off.
		Press(KeyCode.J);
		Run(0.33f);
		Assert.False(horn.isPlaying);
		Assert.NotEqual(right.material.GetColor("_EmissionColor"), left.material.GetColor("_EmissionColor"));
		Press(KeyCode.J);
		Run(0.33f);
		Assert.Equal(Color.black, right.material.GetColor("_EmissionColor"));
	}

	[Fact]
	public void PlayOnStartStartsTheSirenAndLights()
	{
		Host.LoadScene("Casual");
		// playOnStart is set between LoadScene and the first frame, so the car finds it set when
		// it starts.
		Find<PoliceCar>("PoliceCar").Set("playOnStart", true);
		Host.Frame(FrameTime);
		Assert.True(Find<AudioSource>("PoliceCar").isPlaying);
		Assert.NotEqual(Find<Renderer>("sirenRight").material.GetColor("_EmissionColor"), Find<Renderer>("sirenLeft").material.GetColor("_EmissionColor"));
	}

	[Fact]
	public void TheCarShowsInFullWhileThePlayerIsNear()
	{
		Load("Casual");
		GameObject fixedCar = GameObject.Find("FixedCar");
		GameObject chassi = fixedCar.transform.FindChild("chassi").gameObject, car = fixedCar.transform.FindChild("car").gameObject;
		// From a distance only chassi shows. The AILod trigger does not count as the player.
		Assert.True(chassi.activeSelf && !car.activeSelf);

		Host.Trigger(Find<Collider>("AILod"), fixedCar, true);
		Assert.False(car.activeSelf);
		Host.Trigger(PlayerCollider(), fixedCar, true);
		Assert.True(!chassi.activeSelf && car.activeSelf);

		// On leaving, FixedCar moves to where the driven car ended, so that the two stay together
		// at (1400, 22, 650).
		car.transform.position = new Vector3(1400f, 22f, 650f);
		Host.Trigger(PlayerCollider(), fixedCar, false);
		Assert.True(chassi.activeSelf && !car.activeSelf);
		Assert.Equal("(1400.0, 22.0, 650.0)", fixedCar.transform.position.ToString());
		Assert.Equal("(1400.0, 22.0, 650.0)", car.transform.position.ToString());

		// EnterCar disables the SphereCollider, so entering the trigger while driving does not
		// swap the models. ExitCar enables it again and moves FixedCar to the car once more.
		fixedCar.GetComponent<CarLod>().EnterCar();
		Assert.False(fixedCar.GetComponent<SphereCollider>().enabled);
		Host.Trigger(PlayerCollider(), fixedCar, true);
		Assert.False(car.activeSelf);
		car.transform.position = new Vector3(1500f, 22f, 650f);
		fixedCar.GetComponent<CarLod>().ExitCar();
		Assert.True(fixedCar.GetComponent<SphereCollider>().enabled);
		Assert.Equal("(1500.0, 22.0, 650.0)", fixedCar.transform.position.ToString());
	}

	[Fact]
	public void TheAIIsActiveOnlyWhileThePlayerIsInItsTrigger()
	{
		Load("Casual");
		GameObject lod = GameObject.Find("AILod"), ai = lod.transform.FindChild("AI").gameObject;
		// The AI under AILod is inactive until the player's collider enters and goes inactive
		// again when it leaves.
		Assert.False(ai.activeSelf);
		Host.Trigger(PlayerCollider(), lod, true);
		Assert.True(ai.activeSelf);
		Host.Trigger(PlayerCollider(), lod, false);
		Assert.False(ai.activeSelf);
	}
}
