/*
 * Tests that settings held by ConfigData on the "Manager" object survive Save across scene loads
 * and a fresh run, that a missing or unreadable config file falls back to defaults, that the
 * Casual scene applies saved video settings, and that the log file gets one header before its
 * entries.
 */
using System;
using System.IO;
using System.Linq;
using Core;
using UltimateSurvival;
using UnityEngine;
using UnityStandardAssets.Water;
using Xunit;

public class SettingsTests : GameTest
{
	[Fact]
	public void SavedSettingsAreThereInTheNextSceneAndTheNextRun()
	{
		Load("MainMenu");
		ConfigData config = Find<ConfigData>("Manager");
		config.Shadow = ShadowQuality.All;
		config.Left = KeyCode.Q;
		config.MainVolume = 0.3f;
		config.Save();
		Load("MainMenu");
		Assert.Equal(0.3f, Find<ConfigData>("Manager").MainVolume);

		// Resetting the host and registering the scenes again with the data path in the same
		// folder acts as a new run, so these values can only come from the saved file.
		Host.Reset();
		Host.DataPath = Path.Combine(folder, "Game_Data");
		Scenes.Register();
		Load("MainMenu");
		config = Find<ConfigData>("Manager");
		Assert.Equal(ShadowQuality.All, config.Shadow);
		Assert.Equal(KeyCode.Q, config.Left);
		Assert.Equal(0.3f, config.MainVolume);
		// A valid saved config must load without creating the log file.
		Assert.False(File.Exists(SaveFile("ElanophryniscusDorsalis")));
	}

	[Fact]
	public void AMissingConfigGivesTheDefaultsAndIsWritten()
	{
		Load("MainMenu");
		ConfigData config = Find<ConfigData>("Manager");
		Assert.True(File.Exists(SaveFile("SolsaRel")));
		// The defaults are listed in the same order as the values read below, so a failure shows
		// which setting differs.
		Assert.Equal(new object[] { 1f, 0.75f, 2, ShadowQuality.HardOnly, 256, KeyCode.A, KeyCode.Escape, 1920 },
			new object[] { config.MainVolume, config.MusicVolume, config.PresetQuality, config.Shadow, config.ParticleRaycastBudget, config.Left, config.Menu, config.ScreenResolution.width });
	}

	[Fact]
	public void ACorruptConfigIsReplacedByTheDefaultsAndTheErrorLogged()
	{
		Directory.CreateDirectory(Path.Combine(folder, "Save"));
		// Text that cannot be read as a config forces the fallback to defaults.
		File.WriteAllText(SaveFile("SolsaRel"), "not a config");
		Load("MainMenu");
		Assert.Equal(256, Find<ConfigData>("Manager").ParticleRaycastBudget);
		Assert.Contains(File.ReadAllLines(SaveFile("ElanophryniscusDorsalis")), l => l.StartsWith("Error: "));

		// Once the defaults have been written, the next load reads a valid file and must log
		// nothing.
		File.Delete(SaveFile("ElanophryniscusDorsalis"));
		Load("MainMenu");
		Assert.False(File.Exists(SaveFile("ElanophryniscusDorsalis")));
	}

	[Fact]
	public void TheCasualSceneAppliesTheSavedVideoSettings()
	{
		Load("MainMenu");
		ConfigData config = Find<ConfigData>("Manager");
		config.Shadow = ShadowQuality.All;
		config.ShadowDistance = 70f;
		config.WaterReflection = false;
		config.Wind = false;
		config.DayNightCycle = false;
		config.PixelError = 3f;
		config.TreeDistance = 400f;
		config.AntiAliasing = 4;
		config.BlendWeights = BlendWeights.FourBones;
		config.Save();

		Load("Casual");
		// The particle raycast budget was not changed, so it stays at the default of 256.
		Assert.Equal(new object[] { ShadowQuality.All, 70f, 4, BlendWeights.FourBones, 256 },
			new object[] { QualitySettings.shadows, QualitySettings.shadowDistance, QualitySettings.antiAliasing, QualitySettings.blendWeights, QualitySettings.particleRaycastBudget });
		Terrain terrain = Find<Terrain>("Terrain");
		// With Wind off, the grass waving speed is 0; the pixel error and tree distance pass
		// through unchanged.
		Assert.Equal(new[] { 0f, 3f, 400f }, new[] { terrain.terrainData.wavingGrassSpeed, terrain.heightmapPixelError, terrain.treeDistance });
		// With water reflection off, the water uses Simple mode; with the day-night cycle off,
		// time is stopped.
		Assert.Equal(Water.WaterMode.Simple, Find<Water>("Water").waterMode);
		Assert.True(Find<TimeOfDay>("TimeOfDay").StopTime);
	}

	[Fact]
	public void WithoutATerrainTheQualityControllerChangesNothing()
	{
		// This scene has the manager components but no Terrain, so the preset shadow distance of
		// 123 must be left unchanged.
		Host.AddScene("Bare", () => Scenes.Make("Manager", null, typeof(FileManager), typeof(ConfigData), typeof(QualityController)));
		QualitySettings.shadowDistance = 123f;
		Load("Bare");
		Assert.Equal(123f, QualitySettings.shadowDistance);
	}

	[Fact]
	public void TheLogAppendsEntriesUnderItsHeader()
	{
		LogManager.AddLog("first");
		LogManager.AddError(new InvalidOperationException("second"));
		string[] lines = File.ReadAllLines(SaveFile("ElanophryniscusDorsalis"));
		Assert.StartsWith("OS: ", lines[0]);
		Assert.Equal("Directory: " + Environment.CurrentDirectory, lines[1]);
		Assert.Equal("Version: " + VersionController.VERSION, lines[2]);
		// The three header lines are followed by a blank line, a separator and another blank line;
		// the first entry is at index 7.
		Assert.Equal(new[] { "", "-----------------------------------------------------------", "" }, lines.Skip(3).Take(3));
		Assert.Equal("Message: first", lines[7]);
		Assert.Contains("Error: second", lines);
		Assert.True(Array.IndexOf(lines, "Error: second") > 7);
		// The header is written once, not once per entry.
		Assert.Single(lines, l => l.StartsWith("OS: "));
	}
}
