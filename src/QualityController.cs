/*
 * Copies the video settings from the ConfigData component on the same GameObject into Unity's
 * QualitySettings, the Terrain, the Water objects and TimeOfDay. It does this once in Start, so
 * later changes to ConfigData are not applied by this component.
 */
using Core;
using UltimateSurvival;
using UnityEngine;
using UnityStandardAssets.Water;

public class QualityController : MonoBehaviour
{
    [SerializeField]
    private Terrain terrain;
    [SerializeField]
    private TimeOfDay timeOfDay;
    [SerializeField]
    private Water[] waterToDisable;

    private void Start()
    {
        // Requires ConfigData on this same GameObject.
        ConfigData configData = GetComponent<ConfigData>();

        // Unity objects test false when unassigned or destroyed. Without a terrain nothing is
        // applied, including the QualitySettings values.
        if (terrain)
        {
            QualitySettings.shadows = configData.Shadow;
            QualitySettings.shadowResolution = configData.ShadowResolution;
            QualitySettings.shadowProjection = configData.ShadowProjection;
            QualitySettings.shadowDistance = configData.ShadowDistance;
            QualitySettings.shadowCascades = configData.ShadowCascades;

            for (int i = 0; i < waterToDisable.Length; i++)
                waterToDisable[i].waterMode = configData.WaterReflection ? Water.WaterMode.Refractive : Water.WaterMode.Simple;

            QualitySettings.realtimeReflectionProbes = configData.RealtimeReflectionProbes;
            QualitySettings.softVegetation = configData.SoftVegetation;

            // Wind turns into a fixed grass waving speed: 0.5 when on, 0 when off.
            terrain.terrainData.wavingGrassSpeed = configData.Wind ? 0.5f : 0;
            terrain.heightmapPixelError = configData.PixelError;
            terrain.basemapDistance = configData.BaseMapDistance;
            terrain.detailObjectDistance = configData.DetailDistance;
            terrain.detailObjectDensity = configData.DetailDensity;
            terrain.treeDistance = configData.TreeDistance;
            terrain.treeBillboardDistance = configData.BillboardStart;

            // StopTime is set to the opposite of DayNightCycle, so turning the cycle off sets
            // StopTime to true.
            timeOfDay.StopTime = !configData.DayNightCycle;

            QualitySettings.softParticles = configData.SoftParticles;
            QualitySettings.billboardsFaceCameraPosition = configData.BillboardFaceCamera;
            QualitySettings.pixelLightCount = configData.PixelLightCount;
            // A TextureQuality of 1 applies half-size textures here, and 0 applies full size.
            QualitySettings.masterTextureLimit = configData.TextureQuality;
            QualitySettings.anisotropicFiltering = configData.AnisotropicTextures;
            QualitySettings.antiAliasing = configData.AntiAliasing;
            QualitySettings.blendWeights = configData.BlendWeights;
            QualitySettings.vSyncCount = configData.VSyncCount;
            QualitySettings.lodBias = configData.LodBias;
            QualitySettings.particleRaycastBudget = configData.ParticleRaycastBudget;
        }
    }
}
