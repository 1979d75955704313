// Stand-in for UnityEngine's yield instructions (Unity is not on this machine): what a coroutine may
// yield to wait. The Player's frame loop reads them (see Player.cs, coroutines).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
	public class YieldInstruction {
	}

	/// <summary>A running coroutine; yielding it waits until it ends.</summary>
	public sealed class Coroutine : YieldInstruction {
		internal readonly MonoBehaviour owner;
		internal readonly IEnumerator routine;
		internal readonly string methodName;
		internal bool finished;
		internal object waitingFor;
		internal double resumeTime;
		internal int lastStepFrame;
		internal readonly List<Coroutine> waiters = new List<Coroutine>();

		internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName) {
			this.owner = owner;
			this.routine = routine;
			this.methodName = methodName;
		}
	}

	/// <summary>Waits that many seconds of scaled time.</summary>
	public sealed class WaitForSeconds : YieldInstruction {
		internal readonly float seconds;

		public WaitForSeconds(float seconds) {
			this.seconds = seconds;
		}
	}

	/// <summary>Waits until the end of the frame, after LateUpdate.</summary>
	public sealed class WaitForEndOfFrame : YieldInstruction {
	}

	/// <summary>A wait the coroutine keeps while keepWaiting is true.</summary>
	public abstract class CustomYieldInstruction {
		public abstract bool keepWaiting { get; }
	}

	/// <summary>A background operation; yielding it waits until isDone. Its maker sets isDone and progress.</summary>
	public class AsyncOperation : YieldInstruction {
		internal AsyncOperation() { }

		public bool isDone { get; internal set; }

		public float progress { get; internal set; }
	}
}
