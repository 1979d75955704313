// Stand-in for UnityEngine.MonoBehaviour (Unity is not on this machine): the base of the game's
// scripts. Its message methods (Awake, Start, Update, ...) are found by name and called by the
// Player's frame loop; coroutines and Invoke timers are run there too (Player.cs).
using System.Collections;

namespace UnityEngine {
	public class MonoBehaviour : Behaviour {
		/// <summary>Runs the routine's first step now and the rest over the next frames.</summary>
		public Coroutine StartCoroutine(IEnumerator routine) {
			return Player.StartCoroutine(this, routine, null);
		}

		/// <summary>Starts the IEnumerator method of that name (with one argument, or none).</summary>
		public Coroutine StartCoroutine(string methodName) {
			return StartCoroutine(methodName, null);
		}

		public Coroutine StartCoroutine(string methodName, object value) {
			object routine;
			if (!Player.CallMethod(this, methodName, value, out routine)) {
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			return Player.StartCoroutine(this, (IEnumerator)routine, methodName);
		}

		public void StopCoroutine(Coroutine routine) {
			Player.StopCoroutines(this, c => c == routine);
		}

		/// <summary>Stops the coroutines of this behaviour that were started by that method name.</summary>
		public void StopCoroutine(string methodName) {
			Player.StopCoroutines(this, c => c.methodName == methodName);
		}

		public void StopAllCoroutines() {
			Player.StopCoroutines(this, c => true);
		}

		/// <summary>Calls the method of that name after time seconds of scaled time.</summary>
		public void Invoke(string methodName, float time) {
			Player.AddTimer(this, methodName, time, -1f);
		}

		/// <summary>Calls the method of that name after time seconds, then every repeatRate seconds.</summary>
		public void InvokeRepeating(string methodName, float time, float repeatRate) {
			Player.AddTimer(this, methodName, time, repeatRate);
		}

		public void CancelInvoke() {
			Player.CancelTimers(this, null);
		}

		public void CancelInvoke(string methodName) {
			Player.CancelTimers(this, methodName);
		}
	}
}
