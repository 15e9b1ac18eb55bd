/*
 * Walks the menus from the splash scene through the main menu and its options panel. Options
 * controls write straight into ConfigData on the Manager object and enable the Save button. A
 * preset sets every video control at once. A changed screen resolution is kept only once
 * confirmed; a countdown puts the old one back otherwise. Saved config is checked by loading
 * MainMenu again and reading ConfigData.
 */
using System.Linq;
using Core;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
	[Fact]
	public void TheSplashLoadsTheMainMenuAfterItsWaitBehindTheBar()
	{
		Load("CompanyLogo");
		LoadingController panel = Get<LoadingController>(Find<CompanyLogoController>("CompanyLogo"), "loadingPanel");
		// The splash shows the loading panel after about 5: it is still hidden at 4.8 and shown by
		// 5.1.
		Run(4.8f);
		Assert.False(panel.gameObject.activeSelf);

		Run(0.3f);
		Assert.True(panel.gameObject.activeSelf);
		Image bar = Get<Image>(panel, "imageProgress");
		float last = 0f;
		// While the splash scene is still active the progress bar must grow every frame. It reads
		// 0.95 when the switch to MainMenu happens.
		while (Host.SceneName == "CompanyLogo")
		{
			Assert.True(bar.fillAmount > last);
			last = bar.fillAmount;
			Host.Frame(FrameTime);
		}
		Assert.Equal(0.95f, bar.fillAmount, 3);
		Assert.Equal("MainMenu", Host.SceneName);
	}

	[Fact]
	public void CancelSkipsTheWaitAndTheLoadStartsOnce()
	{
		Load("CompanyLogo");
		// Escape skips the wait and shows the loading panel at once. The second Escape must not
		// start another load, which the unchanged MainMenu object one second later confirms.
		Press(KeyCode.Escape);
		Assert.True(GameObject.Find("loadingPanel") != null);
		Press(KeyCode.Escape);
		Run(0.2f);
		GameObject menu = GameObject.Find("MainMenu");
		Assert.True(menu != null);

		Run(1f);
		Assert.True(menu == GameObject.Find("MainMenu"));
	}

	[Fact]
	public void TheMainMenuOpensTheOptionsQuitsAndPlays()
	{
		Load("MainMenu");
		Assert.True(GameObject.Find("panelOptions") == null);
		// Options opens its panel, Exit requests a quit, and Play starts a load: the bar is above
		// 0 after one frame and Casual is active by 0.2.
		Click("buttonOptions");
		Assert.True(GameObject.Find("panelOptions") != null);

		Click("buttonExit");
		Assert.True(Host.QuitRequested);

		Click("buttonPlay");
		Host.Frame(FrameTime);
		Assert.True(Find<Image>("imageProgress").fillAmount > 0f);
		Run(0.2f);
		Assert.Equal("Casual", Host.SceneName);
	}

	/// <summary>
	/// Clicks Options and runs one frame before returning the ConfigData the panel edits, so the
	/// controls are filled in by the time the caller reads them.
	/// </summary>
	private static ConfigData OpenOptions()
	{
		Click("buttonOptions");
		Host.Frame(FrameTime);
		return Find<ConfigData>("Manager");
	}

	[Fact]
	public void TheVolumeSlidersStartAtTheSavedVolumesAndSetTheLiveOnes()
	{
		Load("MainMenu");
		// MainVolume 0.6 is saved and the scene reloaded, so the slider starts at the saved value
		// while music and sfx show their 0.75 and 1. Save starts disabled.
		Find<ConfigData>("Manager").MainVolume = 0.6f;
		Find<ConfigData>("Manager").Save();
		Load("MainMenu");
		OpenOptions();
		Assert.Equal(new[] { 0.6f, 0.75f, 1f }, new[] { "mainVolume", "musicVolume", "sfxVolume" }.Select(n => Find<Slider>(n).value));
		Assert.Equal("0.60", Find<Text>("mainVolume Value").text);
		Assert.False(Find<Button>("buttonSave").interactable);

		AudioManager audio = Find<AudioManager>("Manager");
		AudioSource music = Get<AudioSource>(audio, "audioSourceMusic");
		// Moving the main slider sets the music source and the listener volume to 0.5. It also
		// plays Button_Enter on SFX slot 1 as a preview at 0.5, shows the value with two decimals
		// and enables Save.
		Find<Slider>("mainVolume").value = 0.5f;
		AudioSource preview = Get<AudioSource[]>(audio, "audioSourceSFX")[1];
		Assert.Equal(0.5f, music.volume);
		Assert.Equal(0.5f, AudioListener.volume);
		Assert.True(preview.isPlaying);
		Assert.Equal(0.5f, preview.volume);
		Assert.Equal("Button_Enter", preview.clip.name);
		Assert.Equal("0.50", Find<Text>("mainVolume Value").text);
		Assert.True(Find<Button>("buttonSave").interactable);

		// The sfx slider sets only the listener volume, while the music slider sets both the music
		// source and the preview slot. The pixel light count shows as a whole number.
		Find<Slider>("sfxVolume").value = 0.3f;
		Assert.Equal(0.3f, AudioListener.volume);
		Find<Slider>("musicVolume").value = 0.2f;
		Assert.Equal(0.2f, music.volume);
		Assert.Equal(0.2f, preview.volume);
		Find<Slider>("pixelLightCount").value = 3f;
		Assert.Equal("3", Find<Text>("pixelLightCount Value").text);
	}

	[Fact]
	public void EachVideoControlWritesItsSettingAndDropsThePresetToCustom()
	{
		Load("MainMenu");
		ConfigData config = OpenOptions();
		// The defaults are preset index 2 and particleRaycastBudget index 3.
		Assert.Equal(2, Find<Dropdown>("presetQuality").value);
		Assert.Equal(3, Find<Dropdown>("particleRaycastBudget").value);

		// Index 2 of shadowCascades means 4 cascades. Any single video change sets the preset to
		// 0, the custom entry, and enables Save.
		Find<Dropdown>("shadowCascades").value = 2;
		Assert.Equal(4, config.ShadowCascades);
		Assert.Equal(0, config.PresetQuality);
		Assert.Equal(0, Find<Dropdown>("presetQuality").value);
		Assert.True(Find<Button>("buttonSave").interactable);

		// Dropdown indexes map to values: antiAliasing 2 to 4, particleRaycastBudget 1 to 16,
		// shadowResolution 3 to VeryHigh and shadowProjection 0 to CloseFit. textureQuality and
		// vSyncCount keep the index itself.
		Find<Dropdown>("antiAliasing").value = 2;
		Find<Dropdown>("blendWeights").value = 2;
		Find<Dropdown>("anisotropicTextures").value = 2;
		Find<Dropdown>("particleRaycastBudget").value = 1;
		Find<Dropdown>("shadowResolution").value = 3;
		Find<Dropdown>("shadowProjection").value = 0;
		Find<Dropdown>("textureQuality").value = 3;
		Find<Dropdown>("vSyncCount").value = 2;
		Find<Slider>("lodBias").value = 1.5f;
		Find<Slider>("shadowDistance").value = 35f;
		Find<Toggle>("softParticles").isOn = true;
		Find<Toggle>("wind").isOn = false;
		Assert.Equal(4, config.AntiAliasing);
		Assert.Equal(BlendWeights.FourBones, config.BlendWeights);
		Assert.Equal(AnisotropicFiltering.ForceEnable, config.AnisotropicTextures);
		Assert.Equal(16, config.ParticleRaycastBudget);
		Assert.Equal(ShadowResolution.VeryHigh, config.ShadowResolution);
		Assert.Equal(ShadowProjection.CloseFit, config.ShadowProjection);
		Assert.Equal(3, config.TextureQuality);
		Assert.Equal(2, config.VSyncCount);
		Assert.Equal(1.5f, config.LodBias);
		Assert.Equal(35f, config.ShadowDistance);
		Assert.True(config.SoftParticles);
		Assert.False(config.Wind);
	}

	[Fact]
	public void APresetSetsEveryControlKeepsItselfAndShadowsOffLockTheShadowControls()
	{
		Load("MainMenu");
		ConfigData config = OpenOptions();
		string[] shadowControls = { "shadowResolution", "shadowProjection", "shadowDistance", "shadowCascades" };

		// Preset 3 fills every setting, for example 8x antialiasing and a 4096 ray budget shown as
		// dropdown index 5. PresetQuality stays 3 rather than dropping to custom as it does after
		// a single edit.
		Find<Dropdown>("presetQuality").value = 3;
		Assert.Equal(3, config.PresetQuality);
		Assert.Equal(new object[] { ShadowQuality.All, ShadowResolution.VeryHigh, 2, 100f, 8, 4096, 4, 2f, true },
			new object[] { config.Shadow, config.ShadowResolution, config.ShadowCascades, config.ShadowDistance, config.AntiAliasing, config.ParticleRaycastBudget, config.PixelLightCount, config.LodBias, config.SoftParticles });
		Assert.Equal(5, Find<Dropdown>("particleRaycastBudget").value);

		// Preset 1 turns shadows off, and with shadows off the four shadow controls are not
		// interactable. Preset 2 brings back hard shadows and unlocks them.
		Find<Dropdown>("presetQuality").value = 1;
		Assert.Equal(1, config.PresetQuality);
		Assert.Equal(new object[] { ShadowQuality.Disable, 0, 4, 0, 2, BlendWeights.OneBone, false, 0.3f },
			new object[] { config.Shadow, config.AntiAliasing, config.ParticleRaycastBudget, config.PixelLightCount, config.TextureQuality, config.BlendWeights, config.DayNightCycle, config.LodBias });
		Assert.All(shadowControls, n => Assert.False(Find<Selectable>(n).interactable));

		Find<Dropdown>("presetQuality").value = 2;
		Assert.Equal(2, config.PresetQuality);
		Assert.Equal(256, config.ParticleRaycastBudget);
		Assert.Equal(ShadowQuality.HardOnly, config.Shadow);
		Assert.All(shadowControls, n => Assert.True(Find<Selectable>(n).interactable));
	}

	[Fact]
	public void SaveWritesTheConfigAndANewResolutionWaitsForItsConfirmation()
	{
		Load("MainMenu");
		OpenOptions();
		// The list holds three resolutions, and 1920x1080 is the starting one.
		Assert.Equal(new[] { "1280x720", "1600x900", "1920x1080" }, Find<Dropdown>("screenResolution").options.Select(o => o.text));
		Find<Dropdown>("screenResolution").value = 0;
		// Save applies 1280 at once and starts a countdown that shows 10.
		Click("buttonSave");
		Host.Frame(FrameTime);
		Assert.Equal(1280, Screen.currentResolution.width);
		Assert.Equal("10", Find<Text>("timeResolution").text);

		// Confirming closes the panel, and 1280 still holds after 11, beyond the countdown.
		Click("buttonConfirmResolution");
		Assert.True(GameObject.Find("panelConfirmResolution") == null);
		Run(11f);
		Assert.Equal(1280, Screen.currentResolution.width);

		Load("MainMenu");
		Assert.Equal(1280, Find<ConfigData>("Manager").ScreenResolution.width);
	}

	[Fact]
	public void CancelOrTheCountdownPutsThePreviousResolutionBackAndSavesIt()
	{
		Load("MainMenu");
		OpenOptions();
		Find<Dropdown>("screenResolution").value = 1;
		Click("buttonSave");
		Assert.Equal(1600, Screen.currentResolution.width);
		// Cancel puts 1920 back, returns the dropdown to index 2 and disables Save again.
		Click("buttonCancelResolution");
		Assert.Equal(1920, Screen.currentResolution.width);
		Assert.Equal(2, Find<Dropdown>("screenResolution").value);
		Assert.False(Find<Button>("buttonSave").interactable);

		Find<Dropdown>("screenResolution").value = 0;
		Click("buttonSave");
		// With no answer, 1280 still holds at 9.5 and is undone by 10.1. The panel closes and the
		// countdown text is cleared.
		Run(9.5f);
		Assert.Equal(1280, Screen.currentResolution.width);
		Run(0.6f);
		Assert.Equal(1920, Screen.currentResolution.width);
		Assert.True(GameObject.Find("panelConfirmResolution") == null);
		Assert.Equal(string.Empty, Get<Text>(Find<MenuOptionsController>("panelOptions"), "timeResolution").text);

		// The restored 1920 is also what was saved.
		Load("MainMenu");
		Assert.Equal(1920, Find<ConfigData>("Manager").ScreenResolution.width);
	}

	[Fact]
	public void HomePutsTheControlsBackAndClosesThePanelAndTheInputsShowTheirKeys()
	{
		Load("MainMenu");
		ConfigData config = OpenOptions();
		// Each input shows the KeyCode name bound to its action.
		Assert.Equal(new[] { "A", "Escape", "Tab", "Mouse0", "LeftShift", "LeftArrow", "F2" },
			new[] { "left", "menu", "inventory", "attack", "run", "rotateLeft", "fpsCounter" }.Select(n => Find<Text>(n + " Text").text));

		// Values written straight into ConfigData appear on the controls when the panel opens
		// again after Home; AntiAliasing 8 shows as dropdown index 3.
		config.Wind = false;
		config.MainVolume = 0.2f;
		config.AntiAliasing = 8;
		Click("buttonHome");
		Assert.True(GameObject.Find("panelOptions") == null);
		Click("buttonOptions");
		Assert.False(Find<Toggle>("wind").isOn);
		Assert.Equal(0.2f, Find<Slider>("mainVolume").value);
		Assert.Equal(3, Find<Dropdown>("antiAliasing").value);
	}
}
