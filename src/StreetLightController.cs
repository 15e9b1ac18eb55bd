/*
 * Turns a child Light and the emission of a material on or off according to the hour from a
 * TimeOfDay found in the scene.
 */
using UltimateSurvival;
using UnityEngine;

[ExecuteInEditMode]
public class StreetLightController : MonoBehaviour {
	[SerializeField]
	private int lightOn;

	[SerializeField]
	private int lightOff;

	[SerializeField]
	private Material materialLights;

	private TimeOfDay timeOfDay;

	private Light lamp;

	private void Start() {
		timeOfDay = FindObjectOfType<TimeOfDay>();
		lamp = GetComponentInChildren<Light>();

		// The on window wraps past midnight: with lightOn 19 and lightOff 6, hours 22 and 3 turn
		// on and hour 12 turns off.
		if (timeOfDay.CurrentHour >= lightOn || timeOfDay.CurrentHour <= lightOff) {
			TurnOn();
		} else {
			TurnOff();
		}
	}

	private void Update() {
		if (timeOfDay.StopTime) return;
		// After Start, the state changes only when the hour exactly equals a boundary.
		if (timeOfDay.CurrentHour == lightOn) {
			TurnOn();
		} else if (timeOfDay.CurrentHour == lightOff) {
			TurnOff();
		}
	}

	private void TurnOn() {
		lamp.enabled = true;
		materialLights.SetColor("_EmissionColor", Color.white);
	}

	private void TurnOff() {
		lamp.enabled = false;
		materialLights.SetColor("_EmissionColor", Color.black);
	}
}
