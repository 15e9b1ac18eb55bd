/*
 * Copies the Slider's value into a Text label on every change and once at start, with two decimals
 * unless whole-numbers.
 */
using UnityEngine;
using UnityEngine.UI;

public class SliderValue : MonoBehaviour {
	[SerializeField]
	private Slider slider;

	[SerializeField]
	private Text text;

	private void Start() {
		slider.onValueChanged.AddListener(OnValueChange);
		OnValueChange(slider.value);
	}

	private void OnValueChange(float value) {
		text.text = value.ToString(slider.wholeNumbers ? "N0" : "N2");
	}
}
