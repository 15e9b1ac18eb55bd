/*
 * Drives a horn and two siren lights: H either starts the horn and lights together or stops both,
 * J switches the lights alone, and every 0.3 seconds the lit side swaps between the right and left
 * renderers.
 */
using UnityEngine;

public class PoliceCar : MonoBehaviour {
	[SerializeField]
	private AudioSource horn;
	[SerializeField]
	private Renderer sirenRight;
	[SerializeField]
	private Renderer sirenLeft;

	[SerializeField]
	private bool playOnStart;

	private float nextUpdate;
	private bool lightsOn;
	private bool blueOn;

	private void Start () {
		lightsOn = false;
		blueOn = false;

		if (playOnStart) {
			lightsOn = true;
			SetSound (true);
		}

		SetLight ();
	}

	private void Update () {
		if (Input.GetKeyDown(KeyCode.H)) {
			if (horn.isPlaying) {
				lightsOn = false;
				SetSound (false);
				SetLight ();
			} else {
				if (!lightsOn) {
					lightsOn = true;
					SetLight ();
				}
				SetSound (true);
			}
		}

		if (Input.GetKeyDown (KeyCode.J)) {
			// The lights cannot be switched off while the horn plays: with the horn on, this stays
			// true whatever its old value.
			lightsOn = !lightsOn || horn.isPlaying;
		}

		if (Time.time >= nextUpdate) {
			nextUpdate = Time.time + 0.3f;
			SetLight ();
		}
	}

	private void SetSound (bool on) {
		if (on) {
			horn.Play ();
		} else {
			horn.Stop ();
		}
	}

	private void SetLight () {
		if (lightsOn) {
			if (blueOn) {
				sirenRight.material.SetColor ("_EmissionColor", Color.white);
				sirenLeft.material.SetColor ("_EmissionColor", Color.black);
			} else {
				sirenRight.material.SetColor ("_EmissionColor", Color.black);
				sirenLeft.material.SetColor ("_EmissionColor", Color.white);
			}
			// Flipping on each lit call makes the next call light the other side.
			blueOn = !blueOn;
		} else {
			sirenRight.material.SetColor ("_EmissionColor", Color.black);
			sirenLeft.material.SetColor ("_EmissionColor", Color.black);
		}
	}
}
