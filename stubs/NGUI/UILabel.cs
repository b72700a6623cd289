// Stand-in for NGUI's UILabel (Tasharen NGUI): a widget holding its text, font and colour; the text's printed size is measured from the font size, nothing is drawn.
using System;
using System.Text.RegularExpressions;
using UnityEngine;

public class UILabel : UIWidget
{
	static readonly Regex Markup = new Regex( @"\[([0-9a-fA-F]{6}|[0-9a-fA-F]{8}|-|/?[bisu]|/?sub|/?sup|/?url(=[^\]]*)?)\]" );

	[SerializeField] string mText = "";
	[SerializeField] UIFont mFont;
	[SerializeField] int mFontSize = 16;

	/// <summary>
	/// The text set last: with localization parameters it is the format they fill in.
	/// </summary>
	string mFormat = "";
	object[] mParameters;

	/// <summary>
	/// The text shown. Setting it keeps the last localization parameters, filled into the new text.
	/// </summary>
	public string text
	{
		get { return mText; }
		set
		{
			mFormat = value ?? "";
			mText = Apply( mFormat, mParameters );
		}
	}

	/// <summary>
	/// Fills the label's text, taken as a format ("{0} days"), with the values; later texts are filled with them too.
	/// </summary>
	public void SetLocalizationParameters( params object[] parameters )
	{
		if( mParameters == null && mFormat.Length == 0 )
			mFormat = mText;
		mParameters = parameters;
		mText = Apply( mFormat, mParameters );
	}

	static string Apply( string format, object[] parameters )
	{
		if( parameters == null || parameters.Length == 0 )
			return format;
		try
		{
			return string.Format( format, parameters );
		}
		catch( FormatException )
		{
			return format;
		}
	}

	public UIFont bitmapFont
	{
		get { return mFont; }
		set { mFont = value; }
	}

	/// <summary>
	/// The size of the text as printed, markup left out: each character half the font size wide, each line the font size high.
	/// </summary>
	public Vector2 printedSize
	{
		get
		{
			if( string.IsNullOrEmpty( mText ) )
				return Vector2.zero;
			string[] lines = Markup.Replace( mText, "" ).Split( '\n' );
			int longest = 0;
			foreach( string line in lines )
				longest = Mathf.Max( longest, line.TrimEnd( '\r' ).Length );
			return new Vector2( longest * mFontSize * 0.5f, lines.Length * mFontSize );
		}
	}
}
