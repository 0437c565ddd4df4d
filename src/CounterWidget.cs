// The game's counter badge (the friends dialog's gifts-left count): a CountWidget set through
// SetValue.
public class CounterWidget : CountWidget
{
	public static void SetValue(CounterWidget _counter, int _value)
	{
		_counter.Value = _value;
	}
}
