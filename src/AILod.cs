/*
 * Keeps the assigned AI object inactive until a collider tagged Player enters this object's sphere
 * trigger, and deactivates it again when that collider leaves.
 */
using UnityEngine;

[RequireComponent(typeof(SphereCollider))]
public class AILod : MonoBehaviour {
	[SerializeField]
	private GameObject activeAI;

	private SphereCollider sCollider;

	private void Start () {
		activeAI.SetActive(false);
		sCollider = GetComponent<SphereCollider>();
		sCollider.enabled = true;
	}

	private void OnTriggerEnter (Collider other) {
		if (other.tag.Equals("Player")) {
			activeAI.SetActive(true);
		}
	}

	private void OnTriggerExit (Collider other) {
		if (other.tag.Equals("Player")) {
			activeAI.SetActive(false);
		}
	}
}
