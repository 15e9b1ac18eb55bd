/*
 * Drives an options screen whose audio, video and input controls are loaded from a shared
 * ConfigData object found in the scene, and whose edits flow back into it. Start loads every
 * control from configData before adding any listener, so the first load neither fires handlers nor
 * enables the Save button. After that, each video handler writes straight into configData and,
 * through SetPresetQuality(), resets the preset dropdown to 0 unless a preset is being applied.
 * The audio sliders only push values to the AudioManager. Save persists configData and, if the
 * stored resolution differs from the screen's, switches to it and starts a ten-second countdown in
 * Update that rolls it back unless the player confirms.
 */
using System;
using System.Linq;

using Core;

using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Menu options controller class
/// </summary>
public class MenuOptionsController : MonoBehaviour
{
    [Header("General")]
    [SerializeField] Button buttonSave;
    [SerializeField] Button buttonHome;
    /// <summary>
    /// Panel shown while a newly applied resolution waits for confirmation. OnSaveClick opens it,
    /// and ConfirmResolution or CancelResolution closes it.
    /// </summary>
    [SerializeField] GameObject panelConfirmResolution;
    [SerializeField] Button buttonConfirmResolution;
    [SerializeField] Button buttonCancelResolution;
    /// <summary>
    /// Shows the whole seconds left in the confirmation countdown. It is cleared to an empty string
    /// whenever no countdown is running.
    /// </summary>
    [SerializeField] Text timeResolution;

    /// <summary>
    /// Shared settings object. Video handlers write into it at once, reset methods read from it,
    /// and only Save persists it.
    /// </summary>
    ConfigData configData;
    /// <summary>
    /// Fetched from the same GameObject as configData in Start, so both components must sit on one
    /// object.
    /// </summary>
    AudioManager audioManager;

    /// <summary>
    /// Absolute Time.time deadline for confirming a resolution. Zero means no countdown is running,
    /// and Update only acts while it is positive.
    /// </summary>
    float timeConfirm;
    /// <summary>
    /// Resolution captured just before OnSaveClick applies a new one. CancelResolution restores it.
    /// </summary>
    Resolution prevResolution;

    [Space]
    [Header("Audio")]
    [SerializeField] Slider mainVolume;
    [SerializeField] Slider musicVolume;
    [SerializeField] Slider sfxVolume;

    [Space]
    [Header("Video")]
    [SerializeField] Dropdown presetQuality;
    [SerializeField] Dropdown shadow;
    [SerializeField] Dropdown shadowResolution;
    [SerializeField] Dropdown shadowProjection;
    [SerializeField] Slider shadowDistance;
    [SerializeField] Dropdown shadowCascades;
    [SerializeField] Toggle waterReflection;
    [SerializeField] Toggle realtimeReflectionProbes;
    [SerializeField] Toggle softVegetation;
    [SerializeField] Toggle wind;
    [SerializeField] Slider pixelError;
    [SerializeField] Slider baseMapDistance;
    [SerializeField] Slider detailDistance;
    [SerializeField] Slider detailDensity;
    [SerializeField] Slider treeDistance;
    [SerializeField] Slider billboardStart;
    [SerializeField] Toggle dayNightCycle;
    [SerializeField] Toggle softParticles;
    [SerializeField] Toggle billboardFaceCamera;
    [SerializeField] Slider pixelLightCount;
    [SerializeField] Dropdown textureQuality;
    [SerializeField] Dropdown anisotropicTextures;
    [SerializeField] Dropdown antiAliasing;
    [SerializeField] Dropdown blendWeights;
    [SerializeField] Dropdown vSyncCount;
    [SerializeField] Slider lodBias;
    [SerializeField] Dropdown particleRaycastBudget;
    [SerializeField] Dropdown screenResolution;

    /// <summary>
    /// Set to true by SetPresetQuality(int) while a preset writes to the individual controls. This
    /// stops their handlers from resetting the preset dropdown back to 0 in the middle of the
    /// preset.
    /// </summary>
    bool changingPreset;
    /// <summary>
    /// Resolutions listed in the same order as the screenResolution dropdown options, so a dropdown
    /// index maps directly to an element here.
    /// </summary>
    System.Collections.Generic.List<Resolution> resolutionList;

    [Space]
    [Header("Inputs")]
    [SerializeField] Button left;
    [SerializeField] Button right;
    [SerializeField] Button up;
    [SerializeField] Button down;
    [SerializeField] Button menu;
    [SerializeField] Button cancel;
    [SerializeField] Button inventory;
    [SerializeField] Button crouch;
    [SerializeField] Button attack;
    [SerializeField] Button aim;
    [SerializeField] Button run;
    [SerializeField] Button interact;
    [SerializeField] Button buildMenu;
    [SerializeField] Button enterExitCar;
    [SerializeField] Button rotateLeft;
    [SerializeField] Button rotateRight;
    [SerializeField] Button carLights;
    [SerializeField] Button carSirene;
    [SerializeField] Button carIndicatorLeft;
    [SerializeField] Button carIndicatorRight;
    [SerializeField] Button carIndicatorHazard;
    [SerializeField] Button carCamera;
    [SerializeField] Button fpsCounter;

    /// <summary>
    /// Start method
    /// </summary>
    void Start()
    {
        //////////////////////////////////////////////////////////////////////

        configData = FindObjectOfType<ConfigData>();
        // GetComponent returns null if the ConfigData object has no AudioManager, and the volume
        // handlers would then fail on first use.
        audioManager = configData.gameObject.GetComponent<AudioManager>();

        // Start with no countdown shown, matching timeConfirm = 0.
        timeResolution.text = string.Empty;
        timeConfirm = 0;

        //////////////////////////////////////////////////////////////////////

        buttonSave.onClick.AddListener(OnSaveClick);

        //////////////////////////////////////////////////////////////////////

        buttonHome.onClick.AddListener(ResetAudio);
        // Listeners run in the order they were added. The audio, video and input reset methods
        // restore the controls before OnHomeClick hides the panel.
        buttonHome.onClick.AddListener(ResetVideo);
        buttonHome.onClick.AddListener(ResetInput);
        buttonHome.onClick.AddListener(OnHomeClick);

        //////////////////////////////////////////////////////////////////////

        buttonCancelResolution.onClick.AddListener(CancelResolution);
        buttonConfirmResolution.onClick.AddListener(ConfirmResolution);

        //////////////////////////////////////////////////////////////////////

        StartAudio();
        // All three start methods load their controls before any listener exists, so no handler
        // runs during this initial fill.
        StartVideo();
        StartInputs();

        // Set last so that nothing done during Start leaves Save enabled until the player actually
        // changes a setting.
        buttonSave.interactable = false;
    }




    /// <summary>
    /// Update method
    /// </summary>
    void Update()
    {
        // Runs only while a resolution confirmation is pending. Zero or less means idle.
        if (timeConfirm > 0)
        {
            // The deadline has passed without confirmation, so the previous resolution is restored
            // automatically.
            if (Time.time >= timeConfirm)
            {
                CancelResolution();
            }
            else
            {
                // The remaining time is rounded to a whole number. For example, a deadline of 52.3
                // at Time.time 45.0 leaves 7.3 seconds, shown as "7".
                timeResolution.text = (timeConfirm - Time.time).ToString("N0");
            }
        }
    }





    /// <summary>
    /// On home click method: closes the options panel
    /// </summary>
    void OnHomeClick()
    {
        // Only deactivates this object. Pending video edits stay in configData and are not saved
        // here.
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Cancel this resolution method
    /// </summary>
    void CancelResolution()
    {
        // Clears the countdown first, so Update stops calling this method on later frames.
        timeConfirm = 0;
        timeResolution.text = string.Empty;
        panelConfirmResolution.SetActive(false);

        // The rollback always goes to full screen, matching how OnSaveClick applies resolutions.
        Screen.SetResolution(prevResolution.width, prevResolution.height, true);
        configData.ScreenResolution = prevResolution;

        // Saved again because OnSaveClick already persisted the new resolution before the player
        // could confirm it.
        configData.Save();

        // Matches on width and height only, so the first list entry of that size is selected. If
        // no entry matches, FirstOrDefault yields a default Resolution and IndexOf returns -1.
        // Because the dropdown listener is live, this assignment can call SetScreenResolution,
        // which writes configData and enables Save.
        screenResolution.value = resolutionList.IndexOf(resolutionList.FirstOrDefault(i => i.width == prevResolution.width && i.height == prevResolution.height));
        screenResolution.RefreshShownValue();

        // Must come after the dropdown update, because SetScreenResolution can switch Save back
        // on.
        buttonSave.interactable = false;
    }
    /// <summary>
    /// Confirm this resolution method
    /// </summary>
    void ConfirmResolution()
    {
        // Keeps the resolution already applied and saved. It only stops the countdown and hides
        // the prompt.
        timeConfirm = 0;
        timeResolution.text = string.Empty;
        panelConfirmResolution.SetActive(false);
    }





    /// <summary>
    /// On save click method
    /// </summary>
    void OnSaveClick()
    {
        // Saves every pending configData change, including a new resolution that may still be
        // rolled back.
        configData.Save();

        //////////////////////////////////////////////////////////////////////

        prevResolution = Screen.currentResolution;

        // Acts only if width or height differ. A different refresh rate alone does not start a
        // confirmation.
        if (configData.ScreenResolution.width != prevResolution.width || configData.ScreenResolution.height != prevResolution.height)
        {
            Screen.SetResolution(configData.ScreenResolution.width, configData.ScreenResolution.height, true);
            panelConfirmResolution.SetActive(true);
            // Ten-second deadline. For example, saving at Time.time 42.3 sets timeConfirm to 52.3.
            timeConfirm = Time.time + 10;
        }
    }

    /// <summary>
    /// Audio start method
    /// </summary>
    void StartAudio()
    {
        // Loads the slider values while no listener is attached, so the AudioManager is not
        // touched and no sound plays during Start.
        ResetAudio();

        mainVolume.onValueChanged.AddListener(OnMainVolumeVaueChange);
        musicVolume.onValueChanged.AddListener(OnMusicVolumeVaueChange);
        sfxVolume.onValueChanged.AddListener(OnSFXVolumeVaueChange);
    }
    /// <summary>
    /// Audio reset method
    /// </summary>
    void ResetAudio()
    {
        // On Home click the listeners are live, so each slider whose value actually changes calls
        // its handler. That handler pushes the configData volume back to the AudioManager.
        mainVolume.value = configData.MainVolume;
        musicVolume.value = configData.MusicVolume;
        sfxVolume.value = configData.SFXVolume;
    }

    /// <summary>
    /// Set main volume method
    /// </summary>
    /// <param name="value">New main volume value</param>
    void OnMainVolumeVaueChange(float value)
    {
        buttonSave.interactable = true;
        // Applied to the AudioManager for immediate effect. The volume handlers do not write it to
        // configData themselves.
        audioManager.MainVolume = value;
        // Plays a UI sound whose second argument is the new slider value, so each slider move
        // gives audible feedback.
        audioManager.PlayUISFX("Button_Enter", value, 1);
    }
    /// <summary>
    /// Set music volume method
    /// </summary>
    /// <param name="value">New music volume value</param>
    void OnMusicVolumeVaueChange(float value)
    {
        buttonSave.interactable = true;
        // Same pattern as the main volume handler, applied to music volume.
        audioManager.MusicVolume = value;
        audioManager.PlayUISFX("Button_Enter", value, 1);
    }
    /// <summary>
    /// Set SFX volume method
    /// </summary>
    /// <param name="value">New SFX volume value</param>
    void OnSFXVolumeVaueChange(float value)
    {
        buttonSave.interactable = true;
        // Same pattern as the main volume handler, applied to sound effects volume.
        audioManager.SFXVolume = value;
        audioManager.PlayUISFX("Button_Enter", value, 1);
    }





    /// <summary>
    /// Video start method
    /// </summary>
    void StartVideo()
    {
        // Cleared before any preset logic can run, so the first edit by the player is treated as a
        // manual change.
        changingPreset = false;

        // Fills every video control while no listener is attached. Nothing is written back to
        // configData, and the preset dropdown is not reset.
        ResetVideo();

        // The preset listener is added before the individual controls' listeners, although in
        // Start none of them fire until the player interacts.
        presetQuality.onValueChanged.AddListener(SetPresetQuality);

        shadow.onValueChanged.AddListener(SetShadow);
        shadowResolution.onValueChanged.AddListener(SetShadowResolution);
        shadowProjection.onValueChanged.AddListener(SetShadowProjection);
        shadowDistance.onValueChanged.AddListener(SetShadowDistance);
        shadowCascades.onValueChanged.AddListener(SetShadowCascades);

        waterReflection.onValueChanged.AddListener(SetWaterReflection);
        realtimeReflectionProbes.onValueChanged.AddListener(SetRealtimeReflectionProbes);

        softVegetation.onValueChanged.AddListener(SetSoftVegetation);
        wind.onValueChanged.AddListener(SetWind);
        pixelError.onValueChanged.AddListener(SetPixelError);
        baseMapDistance.onValueChanged.AddListener(SetBaseMapDistance);
        detailDistance.onValueChanged.AddListener(SetDetailDistance);
        detailDensity.onValueChanged.AddListener(SetDetailDensity);
        treeDistance.onValueChanged.AddListener(SetTreeDistance);
        billboardStart.onValueChanged.AddListener(SetBillboardStart);

        dayNightCycle.onValueChanged.AddListener(SetDayNightCycle);
        softParticles.onValueChanged.AddListener(SetSoftParticles);

        billboardFaceCamera.onValueChanged.AddListener(SetBillboardFaceCamera);
        pixelLightCount.onValueChanged.AddListener(SetPixelLightCount);
        textureQuality.onValueChanged.AddListener(SetTextureQuality);
        anisotropicTextures.onValueChanged.AddListener(SetAnisotropicTextures);
        antiAliasing.onValueChanged.AddListener(SetAntiAliasing);
        blendWeights.onValueChanged.AddListener(SetBlendWeights);
        vSyncCount.onValueChanged.AddListener(SetVSyncCount);
        lodBias.onValueChanged.AddListener(SetLodBias);
        particleRaycastBudget.onValueChanged.AddListener(SetParticleRaycastBudget);

        // The resolution handler does not call SetPresetQuality(), so changing resolution leaves
        // the chosen preset in place.
        screenResolution.onValueChanged.AddListener(SetScreenResolution);
    }
    /// <summary>
    /// Video reset method
    /// </summary>
    void ResetVideo()
    {
        // Each switch converts a configData value into a dropdown index. A value with no case
        // leaves the dropdown where it was.
        switch (configData.Shadow)
        {
            case ShadowQuality.Disable: shadow.value = 0; break;
            case ShadowQuality.HardOnly: shadow.value = 1; break;
            case ShadowQuality.All: shadow.value = 2; break;
        }
        shadow.RefreshShownValue();
        // As in SetShadow, which is not listening yet at Start: shadows off lock their four controls.
        shadowCascades.interactable = shadow.value > 0;
        shadowDistance.interactable = shadowCascades.interactable;
        shadowProjection.interactable = shadowCascades.interactable;
        shadowResolution.interactable = shadowCascades.interactable;
        switch (configData.ShadowResolution)
        {
            case ShadowResolution.Low: shadowResolution.value = 0; break;
            case ShadowResolution.Medium: shadowResolution.value = 1; break;
            case ShadowResolution.High: shadowResolution.value = 2; break;
            case ShadowResolution.VeryHigh: shadowResolution.value = 3; break;
        }
        shadowResolution.RefreshShownValue();
        switch (configData.ShadowProjection)
        {
            case ShadowProjection.CloseFit: shadowProjection.value = 0; break;
            case ShadowProjection.StableFit: shadowProjection.value = 1; break;
        }
        shadowProjection.RefreshShownValue();
        shadowDistance.value = configData.ShadowDistance;
        // Inverse of SetShadowCascades: cascade counts 0, 2 and 4 become indices 0, 1 and 2.
        switch (configData.ShadowCascades)
        {
            case 0: shadowCascades.value = 0; break;
            case 2: shadowCascades.value = 1; break;
            case 4: shadowCascades.value = 2; break;
        }
        shadowCascades.RefreshShownValue();

        waterReflection.isOn = configData.WaterReflection;
        realtimeReflectionProbes.isOn = configData.RealtimeReflectionProbes;

        softVegetation.isOn = configData.SoftVegetation;
        wind.isOn = configData.Wind;
        pixelError.value = configData.PixelError;
        baseMapDistance.value = configData.BaseMapDistance;
        detailDistance.value = configData.DetailDistance;
        detailDensity.value = configData.DetailDensity;
        treeDistance.value = configData.TreeDistance;
        billboardStart.value = configData.BillboardStart;

        dayNightCycle.isOn = configData.DayNightCycle;
        softParticles.isOn = configData.SoftParticles;

        billboardFaceCamera.isOn = configData.BillboardFaceCamera;
        pixelLightCount.value = configData.PixelLightCount;
        // The stored number is used directly as the dropdown index, with no mapping.
        textureQuality.value = configData.TextureQuality;
        switch (configData.AnisotropicTextures)
        {
            case AnisotropicFiltering.Disable: anisotropicTextures.value = 0; break;
            case AnisotropicFiltering.Enable: anisotropicTextures.value = 1; break;
            case AnisotropicFiltering.ForceEnable: anisotropicTextures.value = 2; break;
        }
        anisotropicTextures.RefreshShownValue();
        // Sample counts 0, 2, 4 and 8 map to indices 0 to 3, the inverse of SetAntiAliasing.
        switch (configData.AntiAliasing)
        {
            case 0: antiAliasing.value = 0; break;
            case 2: antiAliasing.value = 1; break;
            case 4: antiAliasing.value = 2; break;
            case 8: antiAliasing.value = 3; break;
        }
        antiAliasing.RefreshShownValue();
        switch (configData.BlendWeights)
        {
            case BlendWeights.OneBone: blendWeights.value = 0; break;
            case BlendWeights.TwoBones: blendWeights.value = 1; break;
            case BlendWeights.FourBones: blendWeights.value = 2; break;
        }
        blendWeights.RefreshShownValue();
        vSyncCount.value = configData.VSyncCount;
        lodBias.value = configData.LodBias;
        // Budgets are powers of four from 4 to 4096, mapped to indices 0 to 5. For example, 256
        // becomes index 3.
        switch (configData.ParticleRaycastBudget)
        {
            case 4: particleRaycastBudget.value = 0; break;
            case 16: particleRaycastBudget.value = 1; break;
            case 64: particleRaycastBudget.value = 2; break;
            case 256: particleRaycastBudget.value = 3; break;
            case 1024: particleRaycastBudget.value = 4; break;
            case 4096: particleRaycastBudget.value = 5; break;
        }
        particleRaycastBudget.RefreshShownValue();

        // Distinct compares whole Resolution values. The dropdown labels show only width and
        // height, and lookups here match the first entry of the stored size.
        resolutionList = Screen.resolutions.Distinct().ToList();

        // The options are rebuilt on every reset, so list indices and dropdown indices stay
        // aligned after the resolution list is rebuilt.
        screenResolution.ClearOptions();
        screenResolution.AddOptions(resolutionList.Select(i => i.width + "x" + i.height).ToList());

        // As in CancelResolution, no size match gives IndexOf a result of -1.
        screenResolution.value = resolutionList.IndexOf(resolutionList.FirstOrDefault(i => i.width == configData.ScreenResolution.width && i.height == configData.ScreenResolution.height));
        screenResolution.RefreshShownValue();

        // Assigned after all other controls. When listeners are live, this can call
        // SetPresetQuality(int), which reapplies presets 1 to 3 over the values just loaded.
        presetQuality.value = configData.PresetQuality;
        presetQuality.RefreshShownValue();
    }

    /// <summary>
    /// Set preset quality method
    /// </summary>
    void SetPresetQuality()
    {
        // Called by every video handler except screen resolution, so any video edit enables Save.
        buttonSave.interactable = true;

        // When the player edits a single control outside a preset, the preset resets to 0, which
        // SetPresetQuality(int) treats as applying nothing.
        if (!changingPreset)
        {
            configData.PresetQuality = 0;
            // If the dropdown was not already 0, this calls SetPresetQuality(0), which stores 0
            // again and applies no preset.
            presetQuality.value = 0;
            presetQuality.RefreshShownValue();
        }
    }
    /// <summary>
    /// Set preset quality method
    /// </summary>
    /// <param name="value">Preset quality value</param>
    void SetPresetQuality(int value)
    {
        // Raised before the preset writes to the controls. Each control's handler then stores its
        // value without resetting the preset dropdown.
        changingPreset = true;
        buttonSave.interactable = true;

        configData.PresetQuality = value;

        // Indices 1 to 3 apply presets, and any other index leaves the individual settings as they
        // are. For example, with index 3, PresetHigh sets shadow.value to 2, which calls
        // SetShadow(2) and stores ShadowQuality.All.
        switch (value)
        {
            case 1: PresetLow(); break;
            case 2: PresetMedium(); break;
            case 3: PresetHigh(); break;
        }

        // Lowered only after the preset method returns, so later single-control edits reset the
        // preset to 0 again.
        changingPreset = false;
    }

    /// <summary>
    /// Apply preset "Low" method
    /// </summary>
    void PresetLow()
    {
        //////////////////////////////////////////////////////////////////////

        shadow.value = 0;
        // Setting the value fires the listener, which updates configData. RefreshShownValue only
        // updates the dropdown's caption.
        shadow.RefreshShownValue();

        shadowResolution.value = 0;
        shadowResolution.RefreshShownValue();

        shadowProjection.value = 1;
        shadowProjection.RefreshShownValue();

        // Written through the slider so that SetShadowDistance stores the value in configData.
        shadowDistance.value = 15;

        shadowCascades.value = 0;
        shadowCascades.RefreshShownValue();

        //////////////////////////////////////////////////////////////////////

        waterReflection.isOn = false;

        realtimeReflectionProbes.isOn = false;

        //////////////////////////////////////////////////////////////////////

        softVegetation.isOn = false;

        wind.isOn = false;

        pixelError.value = 5;

        baseMapDistance.value = 50;

        detailDistance.value = 50;

        detailDensity.value = 0.5f;

        treeDistance.value = 200;

        billboardStart.value = 200;

        //////////////////////////////////////////////////////////////////////

        dayNightCycle.isOn = false;

        softParticles.isOn = false;

        //////////////////////////////////////////////////////////////////////

        billboardFaceCamera.isOn = false;

        pixelLightCount.value = 0;

        // This is a dropdown index that SetTextureQuality stores unchanged. The presets use 2 for
        // Low and 0 for Medium and High.
        textureQuality.value = 2;

        anisotropicTextures.value = 0;
        anisotropicTextures.RefreshShownValue();

        antiAliasing.value = 0;
        antiAliasing.RefreshShownValue();

        blendWeights.value = 0;
        blendWeights.RefreshShownValue();

        vSyncCount.value = 0;

        // Like the other slider values, this goes through the slider's listener. The stored value
        // can differ if the slider's range or whole-number setting changes it.
        lodBias.value = 0.3f;

        particleRaycastBudget.value = 0;
        particleRaycastBudget.RefreshShownValue();
    }
    /// <summary>
    /// Apply preset "Medium" method
    /// </summary>
    void PresetMedium()
    {
        //////////////////////////////////////////////////////////////////////

        shadow.value = 1;
        // Index 1 maps to ShadowQuality.HardOnly in SetShadow.
        shadow.RefreshShownValue();

        shadowResolution.value = 1;
        shadowResolution.RefreshShownValue();

        shadowProjection.value = 1;
        shadowProjection.RefreshShownValue();

        shadowDistance.value = 20;

        shadowCascades.value = 0;
        shadowCascades.RefreshShownValue();

        //////////////////////////////////////////////////////////////////////

        waterReflection.isOn = true;

        realtimeReflectionProbes.isOn = false;

        //////////////////////////////////////////////////////////////////////

        softVegetation.isOn = false;

        wind.isOn = true;

        pixelError.value = 5;

        // Same listener path as the Low preset. Only the numbers differ.
        baseMapDistance.value = 1000;

        detailDistance.value = 100;

        detailDensity.value = 1;

        treeDistance.value = 1000;

        billboardStart.value = 50;

        //////////////////////////////////////////////////////////////////////

        dayNightCycle.isOn = true;

        softParticles.isOn = false;

        //////////////////////////////////////////////////////////////////////

        billboardFaceCamera.isOn = false;

        pixelLightCount.value = 1;

        textureQuality.value = 0;

        anisotropicTextures.value = 1;
        anisotropicTextures.RefreshShownValue();

        antiAliasing.value = 0;
        antiAliasing.RefreshShownValue();

        blendWeights.value = 1;
        blendWeights.RefreshShownValue();

        vSyncCount.value = 0;

        lodBias.value = 1;

        // Index 3 maps to a raycast budget of 256 in SetParticleRaycastBudget.
        particleRaycastBudget.value = 3;
        particleRaycastBudget.RefreshShownValue();
    }
    /// <summary>
    /// Apply preset "High" method
    /// </summary>
    void PresetHigh()
    {
        //////////////////////////////////////////////////////////////////////

        shadow.value = 2;
        shadow.RefreshShownValue();

        // Index 3 maps to ShadowResolution.VeryHigh in SetShadowResolution.
        shadowResolution.value = 3;
        shadowResolution.RefreshShownValue();

        shadowProjection.value = 1;
        shadowProjection.RefreshShownValue();

        shadowDistance.value = 100;

        // Index 1 is stored as two cascades by SetShadowCascades.
        shadowCascades.value = 1;
        shadowCascades.RefreshShownValue();

        //////////////////////////////////////////////////////////////////////

        waterReflection.isOn = true;

        realtimeReflectionProbes.isOn = true;

        //////////////////////////////////////////////////////////////////////

        softVegetation.isOn = true;

        wind.isOn = true;

        pixelError.value = 5;

        baseMapDistance.value = 2000;

        detailDistance.value = 250;

        detailDensity.value = 1;

        treeDistance.value = 2000;

        billboardStart.value = 10;

        //////////////////////////////////////////////////////////////////////

        dayNightCycle.isOn = true;

        softParticles.isOn = true;

        //////////////////////////////////////////////////////////////////////

        billboardFaceCamera.isOn = true;

        pixelLightCount.value = 4;

        textureQuality.value = 0;

        anisotropicTextures.value = 2;
        anisotropicTextures.RefreshShownValue();

        // Index 3 is stored as eight anti-aliasing samples by SetAntiAliasing.
        antiAliasing.value = 3;
        antiAliasing.RefreshShownValue();

        blendWeights.value = 2;
        blendWeights.RefreshShownValue();

        vSyncCount.value = 1;

        lodBias.value = 2;

        // Index 5 is stored as a raycast budget of 4096.
        particleRaycastBudget.value = 5;
        particleRaycastBudget.RefreshShownValue();
    }

    /// <summary>
    /// Set shadow method
    /// </summary>
    /// <param name="value">New shadow state</param>
    void SetShadow(int value)
    {
        // Runs before the value is stored, so a manual change resets the preset first. During a
        // preset, changingPreset makes this call do nothing.
        SetPresetQuality();

        // An index outside 0 to 2 leaves configData.Shadow unchanged.
        switch (value)
        {
            case 0: configData.Shadow = ShadowQuality.Disable; break;
            case 1: configData.Shadow = ShadowQuality.HardOnly; break;
            case 2: configData.Shadow = ShadowQuality.All; break;
        }

        // Same locking rule as ResetVideo: index 0 disables the cascades, distance, projection and
        // resolution controls.
        shadowCascades.interactable = value > 0;
        shadowDistance.interactable = shadowCascades.interactable;
        shadowProjection.interactable = shadowCascades.interactable;
        shadowResolution.interactable = shadowCascades.interactable;
    }
    /// <summary>
    /// Set shadow resolution method
    /// </summary>
    /// <param name="value">New shadow resolution state</param>
    void SetShadowResolution(int value)
    {
        SetPresetQuality();

        // Indices 0 to 3 map in order to Low, Medium, High and VeryHigh. Any other index changes
        // nothing.
        switch (value)
        {
            case 0: configData.ShadowResolution = ShadowResolution.Low; break;
            case 1: configData.ShadowResolution = ShadowResolution.Medium; break;
            case 2: configData.ShadowResolution = ShadowResolution.High; break;
            case 3: configData.ShadowResolution = ShadowResolution.VeryHigh; break;
        }
    }
    /// <summary>
    /// Set shadow projection method
    /// </summary>
    /// <param name="value">New shadow projection state</param>
    void SetShadowProjection(int value)
    {
        SetPresetQuality();

        // Only indices 0 and 1 are mapped, to CloseFit and StableFit.
        switch (value)
        {
            case 0: configData.ShadowProjection = ShadowProjection.CloseFit; break;
            case 1: configData.ShadowProjection = ShadowProjection.StableFit; break;
        }
    }
    /// <summary>
    /// Set shadow distance method
    /// </summary>
    /// <param name="value">New shadow distance value</param>
    void SetShadowDistance(float value)
    {
        SetPresetQuality();

        // Stored unchanged, so the slider's range sets the limits on this value.
        configData.ShadowDistance = value;
    }
    /// <summary>
    /// Set shadow cascades method
    /// </summary>
    /// <param name="value">New shadow cascades state</param>
    void SetShadowCascades(int value)
    {
        SetPresetQuality();

        // Maps dropdown index to cascade count: 0 becomes 0, 1 becomes 2, and 2 becomes 4.
        configData.ShadowCascades = value * 2;
    }

    /// <summary>
    /// Set water reflection options method
    /// </summary>
    /// <param name="value">New water reflection value</param>
    void SetWaterReflection(bool value)
    {
        SetPresetQuality();

        // Stored only in configData. This handler does not apply it to the scene.
        configData.WaterReflection = value;
    }

    /// <summary>
    /// Set realtime reflection probes method
    /// </summary>
    /// <param name="value">New realtime reflection probes value</param>
    void SetRealtimeReflectionProbes(bool value)
    {
        SetPresetQuality();

        // Stored only in configData, like the other video toggles.
        configData.RealtimeReflectionProbes = value;
    }

    /// <summary>
    /// Set soft vegetation method
    /// </summary>
    /// <param name="value">New soft vegetation value</param>
    void SetSoftVegetation(bool value)
    {
        SetPresetQuality();

        // Stored only in configData.
        configData.SoftVegetation = value;
    }
    /// <summary>
    /// Set wind method
    /// </summary>
    /// <param name="value">New wind value</param>
    void SetWind(bool value)
    {
        SetPresetQuality();

        // Stored only in configData.
        configData.Wind = value;
    }
    /// <summary>
    /// Set pixel error method
    /// </summary>
    /// <param name="value">New pixel error value</param>
    void SetPixelError(float value)
    {
        SetPresetQuality();

        // Stored unchanged from the slider.
        configData.PixelError = value;
    }
    /// <summary>
    /// Set base map distance method
    /// </summary>
    /// <param name="value">New base map distance value</param>
    void SetBaseMapDistance(float value)
    {
        SetPresetQuality();

        // Stored unchanged from the slider.
        configData.BaseMapDistance = value;
    }
    /// <summary>
    /// Set detail distance method
    /// </summary>
    /// <param name="value">New detail distance value</param>
    void SetDetailDistance(float value)
    {
        SetPresetQuality();

        // Stored unchanged from the slider.
        configData.DetailDistance = value;
    }
    /// <summary>
    /// Set detail density method
    /// </summary>
    /// <param name="value">New detail density value</param>
    void SetDetailDensity(float value)
    {
        SetPresetQuality();

        // Stored unchanged from the slider. The presets use 0.5 for Low and 1 for Medium and High.
        configData.DetailDensity = value;
    }
    /// <summary>
    /// Set tree distance method
    /// </summary>
    /// <param name="value">New tree distance value</param>
    void SetTreeDistance(float value)
    {
        SetPresetQuality();

        // Stored unchanged from the slider.
        configData.TreeDistance = value;
    }
    /// <summary>
    /// Set billboard start method
    /// </summary>
    /// <param name="value">New billboard start value</param>
    void SetBillboardStart(float value)
    {
        SetPresetQuality();

        // Stored unchanged from the slider.
        configData.BillboardStart = value;
    }

    /// <summary>
    /// Set day night cycle method
    /// </summary>
    /// <param name="value">New day night cycle value</param>
    void SetDayNightCycle(bool value)
    {
        SetPresetQuality();

        // Stored only in configData.
        configData.DayNightCycle = value;
    }
    /// <summary>
    /// Set soft particles method
    /// </summary>
    /// <param name="value">New soft particles value</param>
    void SetSoftParticles(bool value)
    {
        SetPresetQuality();

        // Stored only in configData.
        configData.SoftParticles = value;
    }

    /// <summary>
    /// Set Billboard face camera method
    /// </summary>
    /// <param name="value">New billboard face camera value</param>
    void SetBillboardFaceCamera(bool value)
    {
        SetPresetQuality();

        // Stored only in configData.
        configData.BillboardFaceCamera = value;
    }
    /// <summary>
    /// Set pixel light count method
    /// </summary>
    /// <param name="value">New pixel light count value</param>
    void SetPixelLightCount(float value)
    {
        SetPresetQuality();

        // The cast truncates toward zero, so a slider value of 2.7 would be stored as 2.
        configData.PixelLightCount = (int)value;
    }
    /// <summary>
    /// Set texture quality method
    /// </summary>
    /// <param name="value">New texture quality level</param>
    void SetTextureQuality(int value)
    {
        SetPresetQuality();

        // The dropdown index is stored unchanged, matching how ResetVideo reads it back.
        configData.TextureQuality = value;
    }
    /// <summary>
    /// Set anisotropic textures method
    /// </summary>
    /// <param name="value">New anisotropic textures state</param>
    void SetAnisotropicTextures(int value)
    {
        SetPresetQuality();

        // Indices 0 to 2 map to Disable, Enable and ForceEnable. Any other index changes nothing.
        switch (value)
        {
            case 0: configData.AnisotropicTextures = AnisotropicFiltering.Disable; break;
            case 1: configData.AnisotropicTextures = AnisotropicFiltering.Enable; break;
            case 2: configData.AnisotropicTextures = AnisotropicFiltering.ForceEnable; break;
        }
    }
    /// <summary>
    /// Set anti aliasing method
    /// </summary>
    /// <param name="value">New anti aliasing state</param>
    void SetAntiAliasing(int value)
    {
        SetPresetQuality();

        // Maps index to sample count: 0 becomes 0, 1 becomes 2, 2 becomes 4, and 3 becomes 8.
        switch (value)
        {
            case 0: configData.AntiAliasing = 0; break;
            case 1: configData.AntiAliasing = 2; break;
            case 2: configData.AntiAliasing = 4; break;
            case 3: configData.AntiAliasing = 8; break;
        }
    }
    /// <summary>
    /// Set blend weights method
    /// </summary>
    /// <param name="value">Blend weights value</param>
    void SetBlendWeights(int value)
    {
        SetPresetQuality();

        // Indices 0 to 2 map to one, two and four bones.
        switch (value)
        {
            case 0: configData.BlendWeights = BlendWeights.OneBone; break;
            case 1: configData.BlendWeights = BlendWeights.TwoBones; break;
            case 2: configData.BlendWeights = BlendWeights.FourBones; break;
        }
    }
    /// <summary>
    /// Set v sync count method
    /// </summary>
    /// <param name="value">New v sync count value</param>
    void SetVSyncCount(int value)
    {
        SetPresetQuality();

        // The dropdown index is stored directly as the sync count.
        configData.VSyncCount = value;
    }

    /// <summary>
    /// Set lod bias method
    /// </summary>
    /// <param name="value">Lod bias value</param>
    void SetLodBias(float value)
    {
        SetPresetQuality();

        // Stored unchanged from the slider.
        configData.LodBias = value;
    }
    /// <summary>
    /// Set particle raycast budget method
    /// </summary>
    /// <param name="value">Particle raycast budget value</param>
    void SetParticleRaycastBudget(int value)
    {
        SetPresetQuality();

        // Each step multiplies the budget by four. For example, index 2 gives 64.
        switch (value)
        {
            case 0: configData.ParticleRaycastBudget = 4; break;
            case 1: configData.ParticleRaycastBudget = 16; break;
            case 2: configData.ParticleRaycastBudget = 64; break;
            case 3: configData.ParticleRaycastBudget = 256; break;
            case 4: configData.ParticleRaycastBudget = 1024; break;
            case 5: configData.ParticleRaycastBudget = 4096; break;
        }
    }

    /// <summary>
    /// Set screen resolution method
    /// </summary>
    /// <param name="value">New screen resolution value</param>
    void SetScreenResolution(int value)
    {
        // Only records the choice. The screen changes when OnSaveClick runs. ElementAt throws if
        // the index is outside resolutionList.
        configData.ScreenResolution = resolutionList.ElementAt(value);
        // Save is enabled here directly, because this handler skips SetPresetQuality().
        buttonSave.interactable = true;
    }

    /// <summary>
    /// Inputs start method
    /// </summary>
    void StartInputs()
    {
        // Only fills the binding labels. No listeners are added for the input buttons.
        ResetInput();
    }

    /// <summary>
    /// Inputs reset method
    /// </summary>
    void ResetInput()
    {
        // Each label comes from the first Text component under its button. A button with no Text
        // child would make GetComponentInChildren return null, and this assignment would then
        // throw.
        left.GetComponentInChildren<Text>().text = configData.Left.ToString();
        right.GetComponentInChildren<Text>().text = configData.Right.ToString();
        up.GetComponentInChildren<Text>().text = configData.Up.ToString();
        down.GetComponentInChildren<Text>().text = configData.Down.ToString();
        menu.GetComponentInChildren<Text>().text = configData.Menu.ToString();
        cancel.GetComponentInChildren<Text>().text = configData.Cancel.ToString();
        inventory.GetComponentInChildren<Text>().text = configData.Inventory.ToString();
        crouch.GetComponentInChildren<Text>().text = configData.Crouch.ToString();
        attack.GetComponentInChildren<Text>().text = configData.Attack.ToString();
        aim.GetComponentInChildren<Text>().text = configData.Aim.ToString();
        run.GetComponentInChildren<Text>().text = configData.Run.ToString();
        interact.GetComponentInChildren<Text>().text = configData.Interact.ToString();
        buildMenu.GetComponentInChildren<Text>().text = configData.BuildMenu.ToString();
        enterExitCar.GetComponentInChildren<Text>().text = configData.EnterExitCar.ToString();
        rotateLeft.GetComponentInChildren<Text>().text = configData.RotateLeft.ToString();
        rotateRight.GetComponentInChildren<Text>().text = configData.RotateRight.ToString();
        carLights.GetComponentInChildren<Text>().text = configData.CarLights.ToString();
        carSirene.GetComponentInChildren<Text>().text = configData.CarSirene.ToString();
        carIndicatorLeft.GetComponentInChildren<Text>().text = configData.CarIndicatorLeft.ToString();
        carIndicatorRight.GetComponentInChildren<Text>().text = configData.CarIndicatorRight.ToString();
        carIndicatorHazard.GetComponentInChildren<Text>().text = configData.CarIndicatorHazard.ToString();
        carCamera.GetComponentInChildren<Text>().text = configData.CarCamera.ToString();
        // Like the others, this shows the binding's ToString text exactly as configData returns
        // it.
        fpsCounter.GetComponentInChildren<Text>().text = configData.FPSCounter.ToString();
    }
}
