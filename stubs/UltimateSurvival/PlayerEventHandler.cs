// Stand-in for UltimateSurvival's PlayerEventHandler, written from its callers: the player's
// vitals, each a value read with Get() and written with Set().
using UnityEngine;

namespace UltimateSurvival
{
	public class PlayerEventHandler : MonoBehaviour
	{
		public Value<float> Health = new Value<float>(100f);
		public Value<float> Hunger = new Value<float>(100f);
		public Value<float> Stamina = new Value<float>(100f);
		public Value<float> Thirst = new Value<float>(100f);
	}

	public class Value<T>
	{
		private T m_Value;

		public Value(T initialValue) { m_Value = initialValue; }

		public T Get() { return m_Value; }

		public void Set(T value) { m_Value = value; }

		public override string ToString() { return m_Value.ToString(); }
	}
}
