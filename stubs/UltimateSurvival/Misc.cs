// Stand-ins for the rest of UltimateSurvival that the scripts name: the building group's holder,
// the startup item entry and the list index check.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace UltimateSurvival
{
	public static class ListExtensions
	{
		public static bool IndexIsValid<T>(this List<T> list, int index)
		{
			return index >= 0 && index < list.Count;
		}
	}

	public static class Building
	{
		/// <summary>
		/// Marks the object that holds the placed buildings.
		/// </summary>
		public class BuildingHolder : MonoBehaviour
		{
		}
	}
}

namespace UltimateSurvival.Debugging
{
	public class StartupItems
	{
		[Serializable]
		public class ItemToAdd
		{
		}
	}
}
