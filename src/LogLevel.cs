/// <summary>
/// Defines level of logging.
/// </summary>
public enum LogLevel {
	Debug = 1 << 0,
	Info = 1 << 1,
	Warning = 1 << 2,
	Error = 1 << 3,
	InfoProd = 22,
	ALL = 31,
	/// <summary>
	/// ALL is 31; XOR clears the Debug bit, so Production is 30.
	/// </summary>
	Production = ALL ^ Debug
}
