// Stand-in for the Facebook SDK's FBResult (Facebook SDK for Unity, 6.x API): the text of an answer and its error, if any.
public class FBResult
{
	public FBResult( string text, string error = null )
	{
		Text = text;
		Error = error;
	}

	public string Text { get; private set; }

	/// <summary>
	/// Null when the call succeeded.
	/// </summary>
	public string Error { get; private set; }
}
