/*
 * Wraps a serialized List<T> so it can be a field Unity stores, passing indexing, count,
 * enumeration and the list itself straight through to it. The empty subclasses below give a
 * concrete, non-generic type for each element type used.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UltimateSurvival.Debugging;

namespace UltimateSurvival
{
	[System.Serializable]
	public class ReorderableGenericList<T> : IEnumerable<T>
	{
		/// <summary>
		/// Nothing in this class creates the list; on an instance made with new and never
		/// deserialized it stays null, and every member below throws.
		/// </summary>
		[SerializeField] private List<T> m_List;

		public T this[int key]
		{
			get
			{
				// An out-of-range key throws, as List<T> does.
				return m_List[key];
			}
			set
			{
				m_List[key] = value;
			}
		}

		public int Count
		{
			get
			{
				return m_List.Count;
			}
		}

		public List<T> List
		{
			get
			{
				// Returns the live list, not a copy, so changes made through it change this
				// wrapper.
				return m_List;
			}
		}

		public IEnumerator<T> GetEnumerator()
		{
			return m_List.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			// The non-generic enumerator just forwards to the generic one.
			return this.GetEnumerator();
		}
	}

	[System.Serializable]
	public class ReorderableBoolList : ReorderableGenericList<bool> { }
	[System.Serializable]
	public class ReorderableIntList : ReorderableGenericList<int> { }
	[System.Serializable]
	public class ReorderableFloatList : ReorderableGenericList<float> { }
	[System.Serializable]
	public class ReorderableStringList : ReorderableGenericList<string> { }
	[System.Serializable]
	public class ReorderableVector2List : ReorderableGenericList<Vector2> { }
	[System.Serializable]
	public class ReorderableVector3List : ReorderableGenericList<Vector3> { }
	[System.Serializable]
	public class ReorderableQuaternionList : ReorderableGenericList<Quaternion> { }
	[System.Serializable]
	public class ReorderableTransformList : ReorderableGenericList<Transform> { }
	[System.Serializable]
	public class ReorderableRectTransformList : ReorderableGenericList<RectTransform> { }
	[System.Serializable]
	public class ReorderableItemToAddList : ReorderableGenericList<UltimateSurvival.Debugging.StartupItems.ItemToAdd> { }
}
