/*
 * Tag-name constants, which must match tags defined in the project for tag lookups to find
 * objects.
 */
using UnityEngine;

namespace UltimateSurvival
{
	public class Tags 
	{
		public const string LADDER = "Ladder";
		public const string WAYPOINT = "WP";
		public const string SPAWN_POINT = "Spawn Point";
	}
}
