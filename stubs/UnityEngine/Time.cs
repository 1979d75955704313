// Stand-in for UnityEngine.Time (Unity is not on this machine): the frame clock. The Player's frame
// loop advances it by a fixed step per frame (Player.FrameTime), scaled by timeScale.
namespace UnityEngine {
	public static class Time {
		internal static double timeValue;
		internal static double unscaledTimeValue;
		static float scale = 1f;

		public static float time {
			get { return (float)timeValue; }
		}

		public static float unscaledTime {
			get { return (float)unscaledTimeValue; }
		}

		public static float deltaTime { get; internal set; } = Player.FrameTime;

		public static float unscaledDeltaTime { get; internal set; } = Player.FrameTime;

		public static int frameCount { get; internal set; }

		public static float timeScale {
			get { return scale; }
			set { scale = value; }
		}
	}
}
