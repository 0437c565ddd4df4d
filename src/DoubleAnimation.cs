// GUI framework: a number animated from one value to another over a time,
// ticked by its view's Update.
using System;

public class DoubleAnimation
{
    private readonly double _from;
    private readonly double _to;
    private readonly double _duration;
    private readonly EasingMode _mode;
    private readonly Action _onComplete;
    private readonly Action<DoubleAnimation, double, double, double> _onValueChanged;
    private double _time;

    public DoubleAnimation(double from, double to, double duration, EasingMode mode, Action onComplete,
        Action<DoubleAnimation, double, double, double> onValueChanged)
    {
        _from = from;
        _to = to;
        _duration = duration;
        _mode = mode;
        _onComplete = onComplete;
        _onValueChanged = onValueChanged;
    }

    public bool IsComplete { get; private set; }

    public double Value { get; private set; }

    /// <summary>
    /// Advances by dt seconds; onValueChanged gets (animation, elapsed time, value, step since the
    /// last value), and onComplete runs once at the end.
    /// </summary>
    public void Update(double dt)
    {
        if (IsComplete)
            return;
        _time = Math.Min(_time + dt, _duration);
        double t = _duration > 0 ? _time / _duration : 1;
        double old = Value;
        Value = _from + (_to - _from) * Ease(t);
        if (_onValueChanged != null)
            _onValueChanged(this, _time, Value, Value - old);
        if (t >= 1)
        {
            IsComplete = true;
            if (_onComplete != null)
                _onComplete();
        }
    }

    private double Ease(double t)
    {
        switch (_mode)
        {
            case EasingMode.EaseIn:
                return t * t;
            case EasingMode.EaseOut:
                return 1 - (1 - t) * (1 - t);
            default:
                return t < 0.5 ? 2 * t * t : 1 - 2 * (1 - t) * (1 - t);
        }
    }
}
