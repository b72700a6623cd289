/// <summary>
/// Holds pi as a float, cast once from System.Math.PI's double.
/// </summary>
public static class MathUtils
{
	public const float PI = (float)System.Math.PI;
}
