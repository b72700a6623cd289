using System;
using System.Security.Cryptography;
using System.Text;

public static class HashUtility
{
	/// <summary>
	/// The MD5 of the string's UTF-8 bytes, as 32 lowercase hex digits.
	/// </summary>
	public static string CalculateMD5HashFromString(string text)
	{
		byte[] hash;
		using (MD5 md5 = MD5.Create())
		{
			hash = md5.ComputeHash(Encoding.UTF8.GetBytes(text ?? string.Empty));
		}
		StringBuilder builder = new StringBuilder(hash.Length * 2);
		foreach (byte b in hash)
		{
			builder.Append(b.ToString("x2"));
		}
		return builder.ToString();
	}

	/// <summary>
	/// Decodes base64url (the alphabet with '-' and '_', padding optional, as in web tokens) to
	/// UTF-8 text; null when the input is not base64url.
	/// </summary>
	public static string Base64UrlDecode(string input)
	{
		if (input == null)
		{
			return null;
		}
		string base64 = input.Replace('-', '+').Replace('_', '/');
		switch (base64.Length % 4)
		{
			case 2:
				base64 += "==";
				break;
			case 3:
				base64 += "=";
				break;
		}
		try
		{
			return Encoding.UTF8.GetString(Convert.FromBase64String(base64));
		}
		catch (FormatException)
		{
			return null;
		}
	}
}
