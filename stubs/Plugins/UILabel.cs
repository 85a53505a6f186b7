// Replaces the NGUI package's UILabel, from its callers in src/: a widget that holds and shows its text and colour.
using System.Text.RegularExpressions;
using UnityEngine;

public class UILabel : UIWidget
{
	public enum Effect { None, Outline }
	public Effect effectStyle = Effect.None;
	[SerializeField] string mText = "";
	public string text { get { return mText; } set { mText = value ?? ""; } }
	// The text as drawn: no font here to wrap it, so the text itself.
	public string processedText { get { return mText; } }
	// One unit per character of the longest line (colour tags left out), one per line.
	public override Vector2 relativeSize
	{
		get
		{
			string[] lines = Regex.Replace(mText, @"\[([0-9a-fA-F]{6}|-)\]", "").Split('\n');
			int w = 0; foreach (string l in lines) w = Mathf.Max(w, l.Length);
			return new Vector2(w, lines.Length);
		}
	}
}
