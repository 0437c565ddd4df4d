// Dialog result: how a dialog was left.
public enum DialogResult
{
	None,
	Selected,
	Closed,
	Back
}
