/*
 * Creates UI Text and Image objects as children of a RectTransform, centred on their pivot at a
 * local offset with unit scale.
 */
using UnityEngine;
using UnityEngine.UI;

namespace UltimateSurvival
{
	public static class GUIUtils 
	{
		public static Text CreateTextUnder(string name, RectTransform parent, TextAnchor anchor, Vector2 offset) 
		{
			Text text = new GameObject (name, typeof(Text)).GetComponent<Text>();

			// The position and scale are set after parenting, so they override whatever values
			// reparenting left on the new object.
			text.transform.SetParent (parent);
			text.transform.localPosition = offset;
			text.transform.localScale = Vector3.one;
			text.rectTransform.pivot = Vector2.one * 0.5f;
			// The text box takes the parent's size.
			text.rectTransform.sizeDelta = parent.sizeDelta;
			text.alignment = anchor;
			 
			return text;
		}

		public static Image CreateImageUnder(string name, RectTransform parent, Vector2 offset, Vector2 size)
		{
			Image image = new GameObject(name, typeof(Image)).GetComponent<Image>();

			image.transform.SetParent(parent);
			image.transform.localPosition = offset;
			image.transform.localScale = Vector3.one;
			image.rectTransform.pivot = Vector2.one * 0.5f;
			image.rectTransform.sizeDelta = size;
			// Turning off raycasting keeps the image from catching clicks meant for UI elements
			// under it.
			image.raycastTarget = false;

			return image;
		}
	}
}
