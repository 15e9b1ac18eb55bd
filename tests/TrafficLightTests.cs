/*
 * Loads the Casual scene, advances time and checks that both sides of the crossing show the
 * expected colour through one 40-second cycle.
 */
using UnityEngine;
using Xunit;

public class TrafficLightTests : GameTest
{
	[Fact]
	public void TheCrossingCyclesThroughItsFourPhases()
	{
		Load("Casual");
		float start = Time.time;
		TrafficLightController[] side1 = Get<TrafficLightController[]>(Find<TrafficLightManager>("TrafficLights"), "side1");
		TrafficLightController[] side2 = Get<TrafficLightController[]>(Find<TrafficLightManager>("TrafficLights"), "side2");

		// Each phase is checked just before and just after its end.
		foreach (var check in new[] { (0f, "green", "red"), (14.8f, "green", "red"), (15.2f, "yellow", "red"), (19.8f, "yellow", "red"), (20.2f, "red", "green"),
			(34.8f, "red", "green"), (35.2f, "red", "yellow"), (39.8f, "red", "yellow"), (40.2f, "green", "red") })
		{
			// The amount passed to Run is the target offset minus the time already elapsed since
			// start. For example, 15.2 means 0.2 s into the yellow phase on side1.
			Run(start + check.Item1 - Time.time);
			foreach (TrafficLightController light in side1)
				Assert.Equal(check.Item2, Lit(light));
			foreach (TrafficLightController light in side2)
				Assert.Equal(check.Item3, Lit(light));
		}
	}

	private static string Lit(TrafficLightController light)
	{
		string texture = light.GetComponent<MeshRenderer>().material.GetTexture("_EmissionMap").name;
		// The name of the emission texture must equal the lowercased CurrentColor, so the rendered
		// light matches the controller's state.
		Assert.Equal(light.CurrentColor.ToString().ToLower(), texture);
		return texture;
	}
}
