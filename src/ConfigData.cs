/*
 * Holds the player's settings in three groups: audio volumes and language, video and quality
 * values, and key bindings. Each group has plain get/set properties and a method that writes its
 * defaults. LoadDefault resets every field in the class by calling all three methods.
 * QualityController reads the video values from this component and copies them into Unity's
 * QualitySettings, the Terrain, the Water objects and TimeOfDay. Setters store values as given and
 * do not clamp or validate them.
 */
using UnityEngine;
using Core;

/// <summary>
/// Extends Core.Data and overrides FileName, Prefix and LoadDefault to give the base class its
/// names and default values.
/// </summary>
public class ConfigData : Core.Data
{
    //Audio
    [Header("Audio")]

    //Mixer main volume
    [SerializeField]
    [Range(0, 1)]
    private float mainVolume;

    /// <summary>
    /// Volumes are fractions from 0 to 1. The Range attribute limits only the Inspector slider, not
    /// values set through the properties.
    /// </summary>
    [SerializeField]
    [Range(0, 1)]
    private float musicVolume;

    [SerializeField]
    [Range(0, 1)]
    private float sfxVolume;

    /// <summary>
    /// Range(0, 2) limits the Inspector slider to three indices, but ActiveLanguageIndex accepts
    /// any int.
    /// </summary>
    [SerializeField]
    [Range(0, 2)]
    private int activeLanguageIndex;

    //Video
    [Space]
    [Header("Video")]
    [SerializeField] private int presetQuality;
    /// <summary>
    /// Stored as Unity's own enum types, so QualityController can assign these directly to
    /// QualitySettings without conversion.
    /// </summary>
    [SerializeField] private ShadowQuality shadow;
    [SerializeField] private ShadowResolution shadowResolution;
    [SerializeField] private ShadowProjection shadowProjection;
    [SerializeField] private float shadowDistance;
    [SerializeField] private int shadowCascades;
    [SerializeField] private bool waterReflection;
    [SerializeField] private bool realtimeReflectionProbes;
    [SerializeField] private bool softVegetation;
    [SerializeField] private bool wind;
    /// <summary>
    /// The terrain values from here to billboardStart are copied one to one onto the scene Terrain
    /// by QualityController.
    /// </summary>
    [SerializeField] private float pixelError;
    [SerializeField] private float baseMapDistance;
    [SerializeField] private float detailDistance;
    [SerializeField] private float detailDensity;
    [SerializeField] private float treeDistance;
    [SerializeField] private float billboardStart;
    [SerializeField] private bool dayNightCycle;
    [SerializeField] private bool softParticles;
    [SerializeField] private bool billboardFaceCamera;
    [SerializeField] private int pixelLightCount;
    /// <summary>
    /// Passed to QualitySettings.masterTextureLimit, where 0 means full-size textures and each step
    /// above 0 halves their size.
    /// </summary>
    [SerializeField] private int textureQuality;
    [SerializeField] private AnisotropicFiltering anisotropicTextures;
    [SerializeField] private int antiAliasing;
    [SerializeField] private BlendWeights blendWeights;
    [SerializeField] private int vSyncCount;
    [SerializeField] private float lodBias;
    [SerializeField] private int particleRaycastBudget;
    /// <summary>
    /// The resolution is kept as three separate ints and combined into a Resolution only by the
    /// ScreenResolution property.
    /// </summary>
    [SerializeField] private int screenResolutionWidth;
    [SerializeField] private int screenResolutionHeight;
    [SerializeField] private int screenResolutionRefreshRate;

    //Input
    [Space]
    [Header("Inputs")]
    [SerializeField] private KeyCode left;
    /// <summary>
    /// Key bindings are stored as Unity KeyCode values, which also cover mouse buttons such as
    /// Mouse0 and Mouse1.
    /// </summary>
    [SerializeField] private KeyCode right;
    [SerializeField] private KeyCode up;
    [SerializeField] private KeyCode down;
    [SerializeField] private KeyCode menu;
    [SerializeField] private KeyCode cancel;
    [SerializeField] private KeyCode inventory;
    [SerializeField] private KeyCode crouch;
    [SerializeField] private KeyCode attack;
    [SerializeField] private KeyCode aim;
    [SerializeField] private KeyCode run;
    [SerializeField] private KeyCode interact;
    [SerializeField] private KeyCode buildMenu;
    [SerializeField] private KeyCode enterExitCar;
    [SerializeField] private KeyCode rotateLeft;
    [SerializeField] private KeyCode rotateRight;
    [SerializeField] private KeyCode carLights;
    [SerializeField] private KeyCode carSirene;
    [SerializeField] private KeyCode carIndicatorLeft;
    [SerializeField] private KeyCode carIndicatorRight;
    [SerializeField] private KeyCode carIndicatorHazard;
    [SerializeField] private KeyCode carCamera;
    [SerializeField] private KeyCode fpsCounter;

    /// <summary>
    /// A constant name given to the base class. It is fixed for every instance.
    /// </summary>
    protected override string FileName
    {
        get
        {
            return "SolsaRel";
        }
    }

    /// <summary>
    /// A constant "Config_" prefix given to the base class.
    /// </summary>
    protected override string Prefix
    {
        get
        {
            return "Config_";
        }
    }

    /// <summary>
    /// The three group methods write separate fields, so their order does not matter. Together they
    /// overwrite every field in this class.
    /// </summary>
    public override void LoadDefault()
    {
        LoadDefaultAudio();
        LoadDefaultVideo();
        LoadDefaultInputs();
    }

#region AUDIO

    public float MainVolume
    {
        get { return mainVolume; }
        set { mainVolume = value; }
    }

    public float MusicVolume
    {
        get { return musicVolume; }
        set { musicVolume = value; }
    }

    public float SFXVolume
    {
        get { return sfxVolume; }
        set { sfxVolume = value; }
    }

    /// <summary>
    /// No bounds check is made here, so a caller can store an index outside 0 to 2.
    /// </summary>
    public int ActiveLanguageIndex
    {
        get
        {
            return activeLanguageIndex;
        }

        set
        {
            activeLanguageIndex = value;
        }
    }

    /// <summary>
    /// Public, so audio can be reset on its own. It writes through the properties while the video
    /// and input defaults write fields directly. The result is the same because the setters only
    /// assign.
    /// </summary>
    public void LoadDefaultAudio()
    {
        ActiveLanguageIndex = 0;

        MainVolume = 1;
        // Music starts lower than the main and SFX volumes, at 0.75 against 1.
        MusicVolume = 0.75f;
        SFXVolume = 1;
    }

#endregion //AUDIO

#region VIDEO

    public int PresetQuality
    {
        get { return presetQuality; }
        set { presetQuality = value; }
    }

    public ShadowQuality Shadow
    {
        get { return shadow; }
        set { shadow = value; }
    }

    public ShadowResolution ShadowResolution
    {
        get { return shadowResolution; }
        set { shadowResolution = value; }
    }

    public ShadowProjection ShadowProjection
    {
        get { return shadowProjection; }
        set { shadowProjection = value; }
    }

    public float ShadowDistance
    {
        get { return shadowDistance; }
        set { shadowDistance = value; }
    }

    /// <summary>
    /// Copied straight into QualitySettings.shadowCascades. The default of 0 is set in
    /// LoadDefaultVideo.
    /// </summary>
    public int ShadowCascades
    {
        get { return shadowCascades; }
        set { shadowCascades = value; }
    }

    public bool WaterReflection
    {
        get { return waterReflection; }
        set { waterReflection = value; }
    }

    public bool RealtimeReflectionProbes
    {
        get { return realtimeReflectionProbes; }
        set { realtimeReflectionProbes = value; }
    }

    public bool SoftVegetation
    {
        get { return softVegetation; }
        set { softVegetation = value; }
    }

    public bool Wind
    {
        get { return wind; }
        set { wind = value; }
    }

    public float PixelError
    {
        get { return pixelError; }
        set { pixelError = value; }
    }

    public float BaseMapDistance
    {
        get { return baseMapDistance; }
        set { baseMapDistance = value; }
    }

    public float DetailDistance
    {
        get { return detailDistance; }
        set { detailDistance = value; }
    }

    public float DetailDensity
    {
        get { return detailDensity; }
        set { detailDensity = value; }
    }

    public float TreeDistance
    {
        get { return treeDistance; }
        set { treeDistance = value; }
    }

    public float BillboardStart
    {
        get { return billboardStart; }
        set { billboardStart = value; }
    }

    public bool DayNightCycle
    {
        get { return dayNightCycle; }
        set { dayNightCycle = value; }
    }

    public bool SoftParticles
    {
        get { return softParticles; }
        set { softParticles = value; }
    }

    public bool BillboardFaceCamera
    {
        get { return billboardFaceCamera; }
        set { billboardFaceCamera = value; }
    }

    public int PixelLightCount
    {
        get { return pixelLightCount; }
        set { pixelLightCount = value; }
    }

    public int TextureQuality
    {
        get { return textureQuality; }
        set { textureQuality = value; }
    }

    public AnisotropicFiltering AnisotropicTextures
    {
        get { return anisotropicTextures; }
        set { anisotropicTextures = value; }
    }

    public int AntiAliasing
    {
        get { return antiAliasing; }
        set { antiAliasing = value; }
    }

    public BlendWeights BlendWeights
    {
        get { return blendWeights; }
        set { blendWeights = value; }
    }

    public int VSyncCount
    {
        get { return vSyncCount; }
        set { vSyncCount = value; }
    }

    public float LodBias
    {
        get { return lodBias; }
        set { lodBias = value; }
    }

    public int ParticleRaycastBudget
    {
        get { return particleRaycastBudget; }
        set { particleRaycastBudget = value; }
    }

    /// <summary>
    /// The getter builds a new Resolution struct on each call. Changing a field of the returned
    /// value, as in ScreenResolution.width = 1280, changes only that copy. To store it, assign a
    /// whole Resolution back through the setter.
    /// </summary>
    public Resolution ScreenResolution
    {
        get { return new Resolution
                    {
                        height = this.screenResolutionHeight, 
                        width = this.screenResolutionWidth, 
                        refreshRate = this.screenResolutionRefreshRate 
                    }; }
        set { this.screenResolutionHeight = value.height;
            this.screenResolutionWidth = value.width; 
            this.screenResolutionRefreshRate = value.refreshRate ;}
    }

    /// <summary>
    /// Writes the backing fields directly. The values cover every video field, including the three
    /// resolution ints.
    /// </summary>
    private void LoadDefaultVideo()
    {
        presetQuality = 2;
        shadow = ShadowQuality.HardOnly;
        shadowResolution = ShadowResolution.Medium;
        shadowProjection = ShadowProjection.StableFit;
        // A shadow distance of 20 is copied into QualitySettings.shadowDistance.
        shadowDistance = 20;
        shadowCascades = 0;
        waterReflection = true;
        realtimeReflectionProbes = false;
        softVegetation = false;
        wind = true;
        pixelError = 5;
        baseMapDistance = 1000;
        detailDistance = 100;
        detailDensity =  1;
        treeDistance = 1000;
        billboardStart = 50;
        dayNightCycle = true;
        softParticles = false;
        billboardFaceCamera = false;
        pixelLightCount = 1;
        // A texture quality of 0 means full-size textures once applied as masterTextureLimit.
        textureQuality = 0;
        anisotropicTextures = AnisotropicFiltering.Enable;
        antiAliasing = 0;
        blendWeights = BlendWeights.TwoBones;
        vSyncCount = 0;
        lodBias = 1;
        particleRaycastBudget = 256;
        // Screen.currentResolution is read when this method runs, so the default resolution
        // depends on the display mode at that moment.
        screenResolutionHeight = Screen.currentResolution.height;
        screenResolutionRefreshRate = Screen.currentResolution.refreshRate;
        screenResolutionWidth = Screen.currentResolution.width;
    }

#endregion //VIDEO

#region INPUTS
    /// <summary>
    /// Input properties only store and return the KeyCode. Nothing here stops two actions from
    /// sharing a key.
    /// </summary>
    public KeyCode Left
    {
        get { return left; }
        set { left = value; }
    }

    public KeyCode Right
    {
        get { return right; }
        set { right = value; }
    }

    public KeyCode Up
    {
        get { return up; }
        set { up = value; }
    }

    public KeyCode Down
    {
        get { return down; }
        set { down = value; }
    }

    public KeyCode Menu
    {
        get { return menu; }
        set { menu = value; }
    }

    public KeyCode Cancel
    {
        get { return cancel; }
        set { cancel = value; }
    }

    public KeyCode Inventory
    {
        get { return inventory; }
        set { inventory = value; }
    }

    public KeyCode Crouch
    {
        get { return crouch; }
        set { crouch = value; }
    }

    public KeyCode Attack
    {
        get { return attack; }
        set { attack = value; }
    }

    public KeyCode Aim
    {
        get { return aim; }
        set { aim = value; }
    }
    public KeyCode Run
    {
        get { return run; }
        set { run = value; }
    }

    public KeyCode Interact
    {
        get { return interact; }
        set { interact = value; }
    }

    public KeyCode BuildMenu
    {
        get { return buildMenu; }
        set { buildMenu = value; }
    }

    public KeyCode EnterExitCar
    {
        get { return enterExitCar; }
        set { enterExitCar = value; }
    }

    public KeyCode RotateLeft
    {
        get { return rotateLeft; }
        set { rotateLeft = value; }
    }

    public KeyCode RotateRight
    {
        get { return rotateRight; }
        set { rotateRight = value; }
    }

    public KeyCode CarLights
    {
        get { return carLights; }
        set { carLights = value; }
    }

    public KeyCode CarSirene
    {
        get { return carSirene; }
        set { carSirene = value; }
    }

    public KeyCode CarIndicatorLeft
    {
        get { return carIndicatorLeft; }
        set { carIndicatorLeft = value; }
    }

    public KeyCode CarIndicatorRight
    {
        get { return carIndicatorRight; }
        set { carIndicatorRight = value; }
    }

    public KeyCode CarIndicatorHazard
    {
        get { return carIndicatorHazard; }
        set { carIndicatorHazard = value; }
    }

    public KeyCode CarCamera
    {
        get { return carCamera; }
        set { carCamera = value; }
    }

    public KeyCode FPSCounter
    {
        get { return fpsCounter; }
        set { fpsCounter = value; }
    }

    /// <summary>
    /// Several defaults share a key: Escape for menu and cancel, E for interact and enterExitCar, C
    /// for crouch and carCamera, Mouse1 for aim and buildMenu, and the left and right arrows for
    /// rotation and the car indicators.
    /// </summary>
    private void LoadDefaultInputs()
    {
        left = KeyCode.A;
        right = KeyCode.D;
        up = KeyCode.W;
        down = KeyCode.S;
        menu = KeyCode.Escape;
        cancel = KeyCode.Escape;
        inventory = KeyCode.Tab;
        crouch = KeyCode.C;
        // Mouse0 and Mouse1 are the left and right mouse buttons as KeyCode values.
        attack = KeyCode.Mouse0;
        aim = KeyCode.Mouse1;
        run = KeyCode.LeftShift;
        interact = KeyCode.E;
        buildMenu = KeyCode.Mouse1;
        enterExitCar = KeyCode.E;
        rotateLeft = KeyCode.LeftArrow;
        rotateRight = KeyCode.RightArrow;
        carLights = KeyCode.L;
        carSirene = KeyCode.H;
        carIndicatorLeft = KeyCode.LeftArrow;
        carIndicatorRight = KeyCode.RightArrow;
        carIndicatorHazard = KeyCode.Z;
        carCamera = KeyCode.C;
        fpsCounter = KeyCode.F2;
    }

#endregion //INPUTS
}
