using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// A Text whose "&lt;href=LINK&gt;shown text&lt;/href&gt;" parts are links: they are shown in
/// innerTextColor, and a click on the text hands the link to the handler attached with
/// AttachHyperlinkClick (the first link when the text holds several, since the stand-in lays out
/// no glyphs to hit-test).
/// </summary>
public class HyperlinkText : Text, IPointerClickHandler
{
    private static readonly Regex HrefRegex = new Regex(@"<href=([^>\n\s]*)>(.*?)</href>", RegexOptions.Singleline);

    public Color32 innerTextColor = new Color32(0, 0, 255, 255);

    private Action<string> hyperlinkClick;

    /// <summary>The text as shown: each link tag replaced by its shown text in innerTextColor.</summary>
    public string GetHyperlinkInfo
    {
        get
        {
            Color32 c = innerTextColor;
            string color = c.r.ToString("X2") + c.g.ToString("X2") + c.b.ToString("X2") + c.a.ToString("X2");
            return HrefRegex.Replace(text ?? string.Empty, m => "<color=#" + color + ">" + m.Groups[2].Value + "</color>");
        }
    }

    /// <summary>The links of the text, in order.</summary>
    private List<string> GetLinks()
    {
        List<string> links = new List<string>();
        foreach (Match match in HrefRegex.Matches(text ?? string.Empty))
        {
            links.Add(match.Groups[1].Value);
        }
        return links;
    }

    public void AttachHyperlinkClick(Action<string> callback)
    {
        hyperlinkClick = callback;
    }

    public void RemoveHyperlinkClick()
    {
        hyperlinkClick = null;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        List<string> links = GetLinks();
        if (hyperlinkClick != null && links.Count > 0)
        {
            hyperlinkClick(links[0]);
        }
    }
}
