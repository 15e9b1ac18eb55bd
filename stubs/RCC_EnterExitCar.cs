// Stand-in for the car controller's enter/exit script, written from its callers: whether the
// player is in the car, and where the player gets out. The car controller itself is not here.
using UnityEngine;

public class RCC_EnterExitCar : MonoBehaviour
{
	public bool isPlayerIn;
	public Transform getOutPosition;
}
