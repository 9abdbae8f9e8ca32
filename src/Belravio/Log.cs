/*
 * Writes debug messages to Unity's log through Debug.Log.
 */
using UnityEngine;

namespace Belravio
{
	public class Log {
		public static void D (string message) {
			Debug.Log (message);
		}
	}
}
