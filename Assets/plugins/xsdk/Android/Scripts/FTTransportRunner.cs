/*
 * Lets static code run coroutines on a game object made on first use, kept across scene loads,
 * with an empty MonoBehaviour that starts them.
 */
using UnityEngine;
using System.Collections;

namespace Lantevan.BannerAd
{
	public static class FTTransportRunner
	{
		private static Runner _runner;

		public static Coroutine RunCoroutine(IEnumerator routine)
		{
			// Unity's null check is also true for a destroyed runner, which is then rebuilt.
			if (_runner == null) {
				GameObject go = new GameObject("FTTransportRunner");
				Object.DontDestroyOnLoad(go);
				_runner = go.AddComponent<Runner>();
			}
			return _runner.StartCoroutine(routine);
		}

		private class Runner : MonoBehaviour
		{
		}
	}
}
