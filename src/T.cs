using System.Collections.Generic;

/// <summary>
/// Text localisation: TI18N takes a text as written in the source (the base language) and hands
/// back its translation for the current language, or the text itself when it has none.
/// </summary>
public class T
{
	private static readonly Dictionary<string, string> translations = new Dictionary<string, string>();

	public static string TI18N(string text)
	{
		string translated;
		if (text != null && translations.TryGetValue(text, out translated))
		{
			return translated;
		}
		return text;
	}
}
