// Stand-in for UnityEngine.Random (Unity is not on this machine): random numbers from one shared generator.
namespace UnityEngine {
	public static class Random {
		static readonly System.Random generator = new System.Random();

		// min inclusive, max exclusive (min when they are equal).
		public static int Range(int min, int max) {
			if (max <= min)
				return min;
			return generator.Next(min, max);
		}

		// Between min and max, both inclusive.
		public static float Range(float min, float max) {
			return min + (float)generator.NextDouble() * (max - min);
		}
	}
}
