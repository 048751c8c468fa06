/// <summary>
/// Small maths helpers.
/// </summary>
public class CMath
{
	/// <summary>
	/// Maps value from [oldMin, oldMax] to [newMin, newMax], clamped to the new range. For example,
	/// Cfit(5, 0, 10, 0, 1) is 0.5.
	/// </summary>
	public static float Cfit(float value, float oldMin, float oldMax, float newMin, float newMax)
	{
		float t = (oldMax == oldMin) ? 0f : (value - oldMin) / (oldMax - oldMin);
		if (t < 0f) t = 0f;
		if (t > 1f) t = 1f;
		return newMin + (newMax - newMin) * t;
	}

	public static float Max(float a, float b)
	{
		return (a > b) ? a : b;
	}
}
