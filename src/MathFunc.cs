/*
 * Static float helpers for truncating, XZ-plane cosines, ratios and rounding.
 */
using UnityEngine;

public static class MathFunc {

	// 多倍数での切り捨て関数
	public static float floor(float value, int position = 1) {
		if (position == 0) {
			return value;
		} else {
			// Truncates toward zero at the given decimal place: 3.14159 with position 2 gives
			// 3.14, and -1.25 with position 1 gives -1.2.
			return (int)(value * Mathf.Pow(10, position)) / Mathf.Pow(10, position);
		}

	}

	// 2ベクトルのE/N平面でのcosを求める
	public static float Cos_XZ(Vector3 a, Vector3 b) {
		float numerator = a.x * b.x + a.z * b.z;
		float denominator = Mathf.Sqrt(a.x * a.x + a.z * a.z) * Mathf.Sqrt(b.x * b.x + b.z * b.z);

		return numerator / denominator;
	}

	// 1を足して元数で割った商を返す
	public static float Plus_Multiplex(this float value, float delta) {
		return (value + delta) / value;
	}

    // 小数の四捨五入
    public static int Round (float value) {
        // Adds 0.5 and truncates: 2.5 gives 3, 2.4 gives 2.
        return (int)(value + 0.5f);
    }

}
