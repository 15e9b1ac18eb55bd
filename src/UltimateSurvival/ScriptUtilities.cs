/*
 * Scene helpers that gather the transforms or positions of objects with a given tag, and scatter
 * points around a transform on its horizontal plane.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace UltimateSurvival
{
	public static class ScriptUtilities
	{
		public static List<Transform> GetTransformsByTag (string tag)
		{
			// Only active objects are returned, and an undefined tag makes Unity throw.
			GameObject[] objectsSpawnPointsByTag = GameObject.FindGameObjectsWithTag (tag);
			List<Transform> trList = new List<Transform> ();

			for ( int i = 0; i < objectsSpawnPointsByTag.Length; i++ ) {
				trList.Add (objectsSpawnPointsByTag [i].transform);
			}
			return trList;
		}

		public static bool GetTransformsPositionsByTag(string tag, out List<Vector3> posS)
		{
			bool isPosOk = false;
			GameObject[] objectsSpawnPointsByTag = GameObject.FindGameObjectsWithTag (tag);
			posS = new List<Vector3> ();

			for (int i = 0; i < objectsSpawnPointsByTag.Length; i++)
			{
				posS.Add (objectsSpawnPointsByTag [i].transform.position);
			}
			// posS is always a non-null list; the result is true only when at least one tagged
			// object was found.
			if (posS.Count > 0)
			{
				isPosOk = true;
			}

			return isPosOk;
		}

		public static List<Vector3> GetRandomPositionsAroundTransform(Transform transform, int amount = 5, int radius = 5, float distanceBtwPoints = 5f)
		{
			List<Vector3> positions = new List<Vector3> ();

			for (int i = 0; i < amount; i++)
			{
				// The point lies inside a sphere of the given radius, then is flattened to the
				// transform's height.
				Vector3 pos = UnityEngine.Random.insideUnitSphere * radius + transform.position;
				pos.y = transform.position.y;

				//Add a distance between points if there is at least 2 points
				if (positions.IndexIsValid(i-1))
				{
					float distanceBetPoint = Vector3.Distance (pos, positions [i - 1]);
					// Spacing is checked only against the previous point, not against earlier
					// ones. With distanceBtwPoints 5, a point 2 units away is pushed 3 more along
					// the line away from it, ending exactly 5 away, and this push can carry it
					// beyond the radius.
					if (distanceBetPoint < distanceBtwPoints)
					{
						pos += (pos - positions [i - 1]).normalized * (distanceBtwPoints - distanceBetPoint);
					}
				}
					
				positions.Add (pos);
			}
			return positions;
		}

	}
}
