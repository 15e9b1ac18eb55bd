// Stand-in for UltimateSurvival's TimeOfDay, written from its callers: a clock of whole hours that
// moves on in Update, unless StopTime is set.
using UnityEngine;

namespace UltimateSurvival
{
	public class TimeOfDay : MonoBehaviour
	{
		[SerializeField] private float m_SecondsPerHour = 60f;

		private int m_CurrentHour;
		private float m_HourTime;

		/// <summary>
		/// 0 to 23.
		/// </summary>
		public int CurrentHour
		{
			get { return m_CurrentHour; }
			set { m_CurrentHour = ((value % 24) + 24) % 24; }
		}

		public bool StopTime { get; set; }

		private void Update()
		{
			if (StopTime)
				return;

			m_HourTime += Time.deltaTime;
			while (m_HourTime >= m_SecondsPerHour)
			{
				m_HourTime -= m_SecondsPerHour;
				CurrentHour++;
			}
		}
	}
}
