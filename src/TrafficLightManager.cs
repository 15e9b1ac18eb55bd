/*
 * Runs a two-group intersection cycle: side1 and side2 take turns being green for 15 seconds, then
 * yellow for 5, while the other group stays red. Time.time is compared against a stored deadline.
 */
using UnityEngine;

public class TrafficLightManager : MonoBehaviour {
	[SerializeField]
	private TrafficLightController[] side1;

	[SerializeField]
	private TrafficLightController[] side2;

	private const float DELAY_GREEN = 15.0f;

	private const float DELAY_YELLOW = 5.0f;

	private float nextUpdate;

	private void Start() {
		SetLights(TrafficLightColor.Green, TrafficLightColor.Red);
		nextUpdate = Time.time + DELAY_GREEN;
	}

	private void Update() {
		if (Time.time >= nextUpdate) {
			// The deadline defaults to the green delay, and the yellow phases shorten it.
			nextUpdate = Time.time + DELAY_GREEN;
			// The phase is read from the first controller of each group, so each array needs at
			// least one element.
			switch (side1[0].CurrentColor) {
				case TrafficLightColor.Green:
					SetLights(TrafficLightColor.Yellow, TrafficLightColor.Red);
					nextUpdate = Time.time + DELAY_YELLOW;
					break;
				case TrafficLightColor.Yellow:
					SetLights(TrafficLightColor.Red, TrafficLightColor.Green);
					break;
				case TrafficLightColor.Red:
					// Red on side1 alone is ambiguous, so side2 decides: green moves to yellow,
					// and anything else hands green back to side1.
					if (side2[0].CurrentColor == TrafficLightColor.Green) {
						SetLights(TrafficLightColor.Red, TrafficLightColor.Yellow);
						nextUpdate = Time.time + DELAY_YELLOW;
					} else {
						SetLights(TrafficLightColor.Green, TrafficLightColor.Red);
					}
					break;
			}
		}
	}

	private void SetLights(TrafficLightColor side1, TrafficLightColor side2) {
		foreach (TrafficLightController trafficLight in this.side1)
			trafficLight.SetLight(side1);
		foreach (TrafficLightController trafficLight in this.side2)
			trafficLight.SetLight(side2);
	}
}
