using System;
using System.Collections.Generic;
using UnityEngine;
using UltimateSurvival;

namespace UltimateSurvival
{
	public class ProbabilityUtils : MonoBehaviour
	{
		/// <summary>
		/// Return a random index for a list of probabilities
		/// </summary>
		/// <param name="probabilities">List of probabilities</param>
		/// <returns>The random index</returns>
		public static int RandomChoiceFollowingDistribution(List<float> probabilities)
		{
			float[] values = new float[probabilities.Count];

			//Add all previous index to create a total probability 
			float accumulator = 0;
			for (int i = 0; i < probabilities.Count; i++)
			{
				values[i] = accumulator + probabilities[i];
				accumulator = values[i];
			}
			//Random choice with the numbers created
			float rand = UnityEngine.Random.Range(0f, values[probabilities.Count - 1]);

			//Searching for the nearest index
			int chosenIndex = Array.BinarySearch(values, rand);
			// A negative result is the complement of the first total larger than the roll, which
			// is the chosen slot.
			if (chosenIndex < 0)
			{
				chosenIndex = ~chosenIndex;
			}
            
			return chosenIndex;
		}
	}
}
