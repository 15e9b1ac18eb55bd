// Stand-in for the Steam manager, written from its callers: there is no Steam client here, so
// SteamVersion is only the flag the scene sets.
using UnityEngine;

public class SteamManager : MonoBehaviour
{
	public bool SteamVersion;
}
