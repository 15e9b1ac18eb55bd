/*
 * Shows one traffic light colour by swapping the emission texture on its renderer's material. It
 * also stores the colour so TrafficLightManager can read the current phase.
 */
using UnityEngine;

public class TrafficLightController : MonoBehaviour {
	[SerializeField]
	private Texture greenTexture;

	[SerializeField]
	private Texture yellowTexture;

	[SerializeField]
	private Texture redTexture;

	[SerializeField]
	private MeshRenderer meshRenderer;

	public TrafficLightColor CurrentColor { get; set; }

	private void Start() { }

	/// <summary>
	/// A value outside the three cases leaves the texture unchanged but is still stored in
	/// CurrentColor.
	/// </summary>
	public void SetLight(TrafficLightColor color) {
		switch (color) {
			case TrafficLightColor.Green:
				meshRenderer.material.SetTexture("_EmissionMap", greenTexture);
				break;
			case TrafficLightColor.Yellow:
				meshRenderer.material.SetTexture("_EmissionMap", yellowTexture);
				break;
			case TrafficLightColor.Red:
				meshRenderer.material.SetTexture("_EmissionMap", redTexture);
				break;
		}
		CurrentColor = color;
	}
}

public enum TrafficLightColor {
	Green,
	Yellow,
	Red
}
