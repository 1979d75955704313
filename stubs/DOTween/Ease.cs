// Stand-in for DG.Tweening.Ease (DOTween is not on this machine): the ease curves the game names, with their formulas.
using System;

namespace DG.Tweening {
	public enum Ease {
		Linear,
		InQuad,
		OutQuad,
		InOutQuad,
		InExpo,
		OutExpo,
		InOutExpo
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
				case Ease.InOutQuad:
					return t < 0.5f ? 2f * t * t : 1f - 2f * (1f - t) * (1f - t);
				case Ease.InExpo:
					return (float)Math.Pow(2, 10 * t - 10);
				case Ease.OutExpo:
					return 1f - (float)Math.Pow(2, -10 * t);
				case Ease.InOutExpo:
					return t < 0.5f ? (float)Math.Pow(2, 20 * t - 10) / 2f : (2f - (float)Math.Pow(2, -20 * t + 10)) / 2f;
				default:
					return t;
			}
		}
	}
}
