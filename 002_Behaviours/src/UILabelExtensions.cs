using System;
using System.Runtime.CompilerServices;

/// <summary>
/// Labels whose text is a localized template with placeholders ({0}, {1}, ...) to fill in.
/// </summary>
public static class UILabelExtensions
{
	/// <summary>
	/// The templates of labels that have no localization key: their text as first set.
	/// </summary>
	private static readonly ConditionalWeakTable<UILabel, string> templates = new ConditionalWeakTable<UILabel, string>();

	/// <summary>
	/// Shows the label's template filled with the parameters. The template is the localized text
	/// of the label's UIAppLocalize key, or else the label's text before the first call; a label
	/// without a template shows the parameters one after the other.
	/// </summary>
	public static void SetLocalizationParameters(this UILabel label, params object[] parameters)
	{
		string template;
		UIAppLocalize localize = label.GetComponent<UIAppLocalize>();
		if (localize != null && !string.IsNullOrEmpty(localize.key))
		{
			template = AppLocalization.instance.Get(localize.key);
		}
		else if (!templates.TryGetValue(label, out template))
		{
			template = label.text;
			templates.Add(label, template);
		}

		if (string.IsNullOrEmpty(template))
		{
			label.text = string.Join(" ", parameters);
			return;
		}
		try
		{
			label.text = string.Format(template, parameters);
		}
		catch (FormatException)
		{
			label.text = template + " " + string.Join(" ", parameters);
		}
	}
}
