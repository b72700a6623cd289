// Stand-in for the game's server: a call it refuses.
using System;

/// <summary>
/// Thrown by a call the server refuses; the client gets an Error with this code and the "success"
/// header "false".
/// </summary>
public class CallError : Exception
{
	public readonly ErrorCode code;

	public CallError(ErrorCode code, string message) : base(message)
	{
		this.code = code;
	}
}
