// Stand-in for DG.Tweening.Ease (DOTween is not on this machine): the ease curves the game names, with their formulas.
using System;

namespace DG.Tweening {
	public enum Ease {
		Linear,
		InQuad,
		OutQuad,
		OutExpo
	}

	internal static class EaseCurve {
		// Maps the elapsed fraction t (0..1) to the eased fraction.
		internal static float Evaluate(Ease ease, float t) {
			if (t <= 0f) return 0f;
			if (t >= 1f) return 1f;
			switch (ease) {
				case Ease.InQuad:
					return t * t;
				case Ease.OutQuad:
					return 1f - (1f - t) * (1f - t);
				case Ease.OutExpo:
					return 1f - (float)Math.Pow(2, -10 * t);
				default:
					return t;
			}
		}
	}
}
