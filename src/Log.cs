/// <summary>
/// The framework's log under the name the files use without importing its namespace.
/// </summary>
public class Log : BridaFen.Common.Log
{
}
