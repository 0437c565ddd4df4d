/*
 * Supplies the countdown label state. Init stores whether the battle is forced and raises change
 * notifications for both properties. Text is empty unless the battle is forced.
 */
using System.Globalization;

public class DLFScreenBattleCountDownViewModel : ViewModelBase
{
	private bool _isForcedBattle;

	public DLFScreenBattleCountDownViewModel(IServiceContainer container, IViewModelFactory factory) : base(container, factory) { }

	public void Init(bool forced)
	{
		_isForcedBattle = forced;
		PropertyChanged(() => IsLabelVisible);
		PropertyChanged(() => Text);
	}

	public bool IsLabelVisible
	{
		get { return _isForcedBattle; }
	}

	public string Text
	{
		get
		{
            if (IsLabelVisible)
			{
				CustomLogger.LogDebug("Awake COUNTDOWN", string.Empty);
                float powerAttack = (float)(this.Use<IDataCenter>().PlayerModel.Tournament.Config.PowerAttackModificator - 1f);
                // A modificator of 1.25 gives 0.25, which becomes "25"; invariant culture keeps
                // the number format independent of locale.
                return (powerAttack * 100).ToString(CultureInfo.InvariantCulture);
			}

			return string.Empty;
		}
	}
}
