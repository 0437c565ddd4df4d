// The game's text hint: a text, and the side of its widget it opens on.
public class TextHintData : HintData
{
	public enum Align
	{
		// Opens on the side of the widget that has room.
		Auto
	}

	public TextHintData(string _text, Align _align)
	{
		Text = _text;
		HintAlign = _align;
	}

	public string Text { get; private set; }

	public Align HintAlign { get; private set; }
}
