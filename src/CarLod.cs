/*
 * Swaps the chassi object for the car object when a Player-tagged collider enters this object's
 * sphere trigger, and swaps back when it leaves, then moves this object to the car's pose.
 */
using UnityEngine;

public class CarLod : MonoBehaviour {
	[SerializeField]
	private GameObject chassi;
	[SerializeField]
	private GameObject car;

	private SphereCollider sCollider;

	private void Start () {
		car.SetActive(false);
		sCollider = GetComponent<SphereCollider>();
		sCollider.enabled = true;
	}

	private void OnTriggerEnter (Collider other) {
		if (other.tag.Equals("Player")) {
			chassi.SetActive(false);
			car.SetActive(true);
		}
	}

	private void OnTriggerExit (Collider other) {
		if (other.tag.Equals("Player")) {
			chassi.SetActive(true);
			car.SetActive(false);

			ExitCar();
		}
	}

	/// <summary>
	/// Detaching the car first stops the move below from dragging it along; reparenting it
	/// afterwards keeps its world pose.
	/// </summary>
	public void ExitCar () {
		car.transform.parent = null;

		transform.position = car.transform.position;
		transform.rotation = car.transform.rotation;

		car.transform.parent = transform;

		sCollider.enabled = true;
	}

	public void EnterCar () {
		sCollider.enabled = false;
	}
}
