/// <summary>
/// Lowercase platform names, so ToString gives text like "apple" directly.
/// </summary>
public enum ClientOS {
	google,
	apple,
	amazon,
	unity_editor
}
