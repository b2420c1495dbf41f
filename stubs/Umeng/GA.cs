// Stand-in for the Umeng analytics SDK: each call only logs a line.
using UnityEngine;

namespace Umeng
{
	public static class GA
	{
		public static void FinishLevel(string level) { Debug.Log("GA.FinishLevel " + level); }
		public static void FailLevel(string level) { Debug.Log("GA.FailLevel " + level); }
		public static void Buy(string item, int amount, double price) { Debug.Log("GA.Buy " + item + " " + amount + " " + price); }
	}
}
