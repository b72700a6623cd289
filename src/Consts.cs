public static class Consts
{
	/// <summary>
	/// Milliseconds in a second.
	/// </summary>
	public const int MILISECONDS = 1000;
}
