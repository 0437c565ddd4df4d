/// <summary>
/// Holds a label string and a progress value for a progress bar.
/// </summary>
public class ProgressBarData
{
	public ProgressBarData ()
	{
	}

	public string LabelText { get; set; }
	public float Progress { get; set; }
}
