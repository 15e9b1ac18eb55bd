/*
 * Tests the shared helpers on their own: RCC_CreateAudioSource, ProbabilityUtils, ScriptUtilities,
 * GUIUtils, the two singleton bases and ReorderableIntList. Most tests build what they need with
 * new GameObject instead of loading a scene; only the audio source test loads Casual to get a car
 * to attach to. The nested Settings and Holder types give ScriptableSingleton and
 * ReorderableIntList a concrete type to work on.
 */
using System.Collections.Generic;
using System.Linq;
using UltimateSurvival;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class HelperTests : GameTest
{
	/// <summary>
	/// An empty subclass, so that ScriptableSingleton&lt;Settings&gt;.Instance has a type of its
	/// own to look up.
	/// </summary>
	private class Settings : ScriptableSingleton<Settings> { }

	private class Holder : MonoBehaviour
	{
		/// <summary>
		/// Left unassigned, so the test shows the list is there and empty without any setup.
		/// </summary>
		[SerializeField] public ReorderableIntList numbers;
	}

	[Fact]
	public void NewAudioSourceMakesASourceUnderTheSharedChild()
	{
		Host.LoadScene("Casual");
		GameObject car = GameObject.Find("PoliceCar");
		car.transform.position = new Vector3(1f, 2f, 3f);
		AudioClip clip = AudioClip.Create("Engine", 44100, 1, 44100, false);

		// Engine loops, plays at once and has spatialBlend 1. Wind neither loops nor plays and has
		// spatialBlend 0. The two sources given true in the last place are destroyed later: click,
		// which has no clip, after one frame, and wind after its one-second clip. Engine, given
		// false there, remains.
		AudioSource engine = RCC_CreateAudioSource.NewAudioSource(car, "Engine", 5f, 50f, 0.8f, clip, true, true, false);
		AudioSource wind = RCC_CreateAudioSource.NewAudioSource(car, "Wind", 0f, 0f, 0.5f, clip, false, false, true);
		AudioSource click = RCC_CreateAudioSource.NewAudioSource(car, "Click", 0f, 0f, 0.5f, null, false, true, true);
		// All three sit under one child named All Audio Sources, created once and reused, and each
		// source is placed at the car's position.
		Transform all = car.transform.FindChild("All Audio Sources");
		Assert.Equal(new[] { "Engine", "Wind", "Click" }, Enumerable.Range(0, all.childCount).Select(i => all.GetChild(i).name));
		Assert.Equal(1, Enumerable.Range(0, car.transform.childCount).Count(i => car.transform.GetChild(i).name == "All Audio Sources"));
		Assert.Equal("(1.0, 2.0, 3.0)", engine.transform.position.ToString());
		// Engine also gets dopplerLevel 0.
		Assert.Equal(new object[] { 5f, 50f, 0.8f, clip, true, 0f, 1f, true }, new object[] { engine.minDistance, engine.maxDistance, engine.volume, engine.clip, engine.loop, engine.dopplerLevel, engine.spatialBlend, engine.isPlaying });
		Assert.Equal(0f, wind.spatialBlend);
		Assert.False(wind.isPlaying);

		Host.Frame(FrameTime);
		Assert.True(click == null);
		Assert.True(wind != null);
		Run(1f);
		Assert.True(wind == null);
		Assert.True(engine != null);
	}

	[Fact]
	public void NewHighPassFilterPutsTheFilterOnTheSourcesObject()
	{
		AudioSource source = new GameObject("Source", typeof(AudioSource)).GetComponent<AudioSource>();
		// The filter goes on the source's own object, with cutoff 3000 and resonance Q 2.
		RCC_CreateAudioSource.NewHighPassFilter(source, 3000f, 2);
		AudioHighPassFilter filter = source.GetComponent<AudioHighPassFilter>();
		Assert.Equal(3000f, filter.cutoffFrequency);
		Assert.Equal(2f, filter.highpassResonanceQ);
	}

	[Fact]
	public void RandomChoiceFollowsTheWeights()
	{
		// 20000 draws with weights 1, 0, 3 and 6 (total 10) should land near 2000, 0, 6000 and
		// 12000. The ranges allow ±400, ±600 and ±800, which is 20%, 10% and about 6.7%. A zero
		// weight must never be picked.
		int[] counts = new int[4];
		for (int i = 0; i < 20000; i++)
			counts[ProbabilityUtils.RandomChoiceFollowingDistribution(new List<float> { 1f, 0f, 3f, 6f })]++;
		Assert.Equal(0, counts[1]);
		Assert.InRange(counts[0], 1600, 2400);
		Assert.InRange(counts[2], 5400, 6600);
		Assert.InRange(counts[3], 11200, 12800);
	}

	[Fact]
	public void ScriptUtilitiesFindTaggedObjectsAndSpreadPoints()
	{
		List<Vector3> positions;
		// With no tagged objects the call returns false and an empty list rather than null.
		Assert.False(ScriptUtilities.GetTransformsPositionsByTag(Tags.SPAWN_POINT, out positions));
		Assert.Empty(positions);

		GameObject a = new GameObject("A") { tag = Tags.SPAWN_POINT }, b = new GameObject("B") { tag = Tags.SPAWN_POINT };
		// C is inactive and is skipped, so only A and B come back, in creation order.
		new GameObject("C") { tag = Tags.SPAWN_POINT }.SetActive(false);
		b.transform.position = new Vector3(4f, 0f, 0f);
		Assert.Equal(new[] { a.transform, b.transform }, ScriptUtilities.GetTransformsByTag(Tags.SPAWN_POINT));
		Assert.True(ScriptUtilities.GetTransformsPositionsByTag(Tags.SPAWN_POINT, out positions));
		Assert.Equal(new[] { Vector3.zero, b.transform.position }, positions);

		a.transform.position = new Vector3(10f, 3f, 10f);
		// With 0 as the last argument no point is pushed, so all 50 points stay within 4 of A and
		// keep A's height of 3.
		List<Vector3> near = ScriptUtilities.GetRandomPositionsAroundTransform(a.transform, 50, 4, 0f);
		Assert.Equal(50, near.Count);
		Assert.All(near, p => Assert.Equal(3f, p.y));
		Assert.All(near, p => Assert.InRange(Vector3.Distance(p, a.transform.position), 0f, 4f));

		// A point nearer than the distance to the one before is pushed off from it to that distance.
		List<Vector3> pushed = ScriptUtilities.GetRandomPositionsAroundTransform(a.transform, 50, 4, 1000f);
		// The first point has no point before it and so stays within the radius. Each later point
		// is at least 999.9 from the one before, a small margin under 1000 for float rounding.
		Assert.InRange(Vector3.Distance(pushed[0], a.transform.position), 0f, 4f);
		for (int i = 1; i < pushed.Count; i++)
			Assert.True(Vector3.Distance(pushed[i], pushed[i - 1]) >= 999.9f, "point " + i);
	}

	[Fact]
	public void GUIUtilsMakeCentredChildren()
	{
		// A 300×40 panel, created with an Image so that it carries a RectTransform.
		RectTransform parent = new GameObject("Panel", typeof(Image)).GetComponent<Image>().rectTransform;
		parent.sizeDelta = new Vector2(300f, 40f);

		// The text takes the parent's full size, is centred by its pivot and is offset by the
		// given (5, 6) local position.
		Text text = GUIUtils.CreateTextUnder("Label", parent, TextAnchor.MiddleCenter, new Vector2(5f, 6f));
		Assert.Same(parent, text.transform.parent);
		Assert.Equal("(5.0, 6.0, 0.0)", text.transform.localPosition.ToString());
		Assert.Equal("(300.0, 40.0)", text.rectTransform.sizeDelta.ToString());
		Assert.Equal("(0.5, 0.5)", text.rectTransform.pivot.ToString());
		Assert.Equal(TextAnchor.MiddleCenter, text.alignment);
		Assert.Equal("Label", text.name);

		// The image gets its own 16×16 size, unit scale and raycastTarget off, so UI raycasts pass
		// through it.
		Image image = GUIUtils.CreateImageUnder("Icon", parent, new Vector2(-5f, 0f), new Vector2(16f, 16f));
		Assert.Same(parent, image.transform.parent);
		Assert.Equal("(16.0, 16.0)", image.rectTransform.sizeDelta.ToString());
		Assert.Equal("(1.0, 1.0, 1.0)", image.transform.localScale.ToString());
		Assert.False(image.raycastTarget);
	}

	[Fact]
	public void SingletonsFindTheirOneObject()
	{
		// No InventoryController exists yet, so Instance is null, and the first one created
		// becomes Instance. Destroy takes effect at the end of the frame, so a frame runs before
		// the second one is found.
		Assert.True(MonoSingleton<InventoryController>.Instance == null);
		InventoryController first = new GameObject("First", typeof(InventoryController)).GetComponent<InventoryController>();
		Assert.Same(first, InventoryController.Instance);
		Object.Destroy(first.gameObject);
		InventoryController second = new GameObject("Second", typeof(InventoryController)).GetComponent<InventoryController>();
		Host.Frame(FrameTime);
		Assert.Same(second, InventoryController.Instance);

		// Instance is found among Host.Resources. With two Settings added, it is the first one.
		Assert.Null(Settings.Instance);
		Settings settings = new Settings();
		Host.Resources.Add(settings);
		Host.Resources.Add(new Settings());
		Assert.Same(settings, Settings.Instance);
	}

	[Fact]
	public void AReorderableListIsThereEmptyAndEnumeratesItsItems()
	{
		// numbers is never assigned, yet Count is 0. Indexing, assignment and ToArray all see the
		// items added through List.
		Holder holder = new GameObject("Holder", typeof(Holder)).GetComponent<Holder>();
		Assert.Equal(0, holder.numbers.Count);
		holder.numbers.List.AddRange(new[] { 4, 5, 6 });
		Assert.Equal(3, holder.numbers.Count);
		Assert.Equal(5, holder.numbers[1]);
		holder.numbers[1] = 7;
		Assert.Equal(new[] { 4, 7, 6 }, holder.numbers.ToArray());
	}
}
