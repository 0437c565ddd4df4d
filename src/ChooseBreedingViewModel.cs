/*
 * Supplies the breeding-choice screen with state for two caves. The first cave is the model with
 * TypeId breeding_cave. The desert cave is a breeding_cave_desert model or, when there is none, a
 * ruin obstacle whose map item type is breed. While a cave has time left, a repeating timer with
 * interval 500 raises change notifications for its progress property, and each timer releases
 * itself once the remaining time reaches zero. States, ids and the label are derived again from
 * the model pool on every read.
 */
using Assets.Scripts.GameData.Models;
using Assets.Scripts.Gui.CrossPromo;
using System;
using System.Linq;

public class ChooseBreedingViewModel : ViewModelBase
{
    public ChooseBreedingViewModel(IServiceContainer container, IViewModelFactory factory)
        : base(container, factory)
    {
        // The first cave is used without a null check, so a breeding_cave model must exist; the
        // desert cave may be missing.
        var firstCave = FirstBredingCaveModel;
        var secondCave = DesertBredingCaveModel;

        // Timers start only for caves with more than 1 ms remaining.
        if (firstCave.TimeToNextState.TotalMilliseconds > 1)
        {
            Use<ITimersService>().Subscribe(500, UpdateFirstTimer, false);
        }

        if (secondCave != null)
        {
            if (secondCave.TimeToNextState.TotalMilliseconds > 1)
            {
                Use<ITimersService>().Subscribe(500, UpdateSecondTimer, false);
            }
        }
    }

    private void UpdateSecondTimer()
    {
		var secondCave = DesertBredingCaveModel;
        // The threshold is the smallest normal positive double, so the timer is released once the
        // remaining time is zero or negative. The notification is still raised afterwards, so the
        // view reads the final state, in which the progress is null.
        if (secondCave.TimeToNextState.TotalMilliseconds < 2.2250738585072014E-308)
        {
            Use<ITimersService>().TryRelease(this, UpdateSecondTimer);
        }
        PropertyChanged(() => DesertCaveProgress);
    }

    private void UpdateFirstTimer()
    {
		var firstCave = FirstBredingCaveModel;
        // Same release rule as the desert timer, applied to the first cave and its progress
        // property.
        if (firstCave.TimeToNextState.TotalMilliseconds < 2.2250738585072014E-308)
        {
            Use<ITimersService>().TryRelease(this, UpdateFirstTimer);
        }
        PropertyChanged(() => FirstCaveProgress);
    }

    private BreedingPlaceMapObjectModel FirstBredingCaveModel
    {
        get
        {
            var caveModel = Use<IDataCenter>().ModelsPool.GetObjects<BreedingPlaceMapObjectModel>().FirstOrDefault(a => a.TypeId == "breeding_cave");
	        return caveModel;
        }
    }

    private IMapObjectModel DesertBredingCaveModel
    {
        get
        {
            // The result is typed IMapObjectModel because it can be either of two model types;
            // DesertState tells them apart.
            IMapObjectModel caveModel = Use<IDataCenter>().ModelsPool.GetObjects<BreedingPlaceMapObjectModel>().FirstOrDefault(a => a.TypeId == "breeding_cave_desert");
            if (caveModel == null)
            {
                caveModel = Use<IDataCenter>().ModelsPool.GetObjects<DragonObstacleMapObjectModel>()
                        .FirstOrDefault(a => a.Definition.IsRuin && a.Definition.MapItemType == "breed");
            }
            return caveModel;
        }
    }

    public ProgressBarData FirstCaveProgress
    {
        get
        {
            var caveModel = FirstBredingCaveModel;
			return CalculateProgressData(caveModel);
        }
    }

    public ProgressBarData DesertCaveProgress
    {
        get
        {
            var caveModel = DesertBredingCaveModel;
	        // Null here means there is no desert model at all. CalculateProgressData also returns
	        // null when the cave has no time left.
	        return caveModel == null ? null : CalculateProgressData(caveModel);
        }
    }

    /// <summary>
    /// Progress is elapsed time over total state time: start 100, expiry 400 and now 250 give 150 /
    /// 300 = 0.5. The label is the remaining time, formatted from whole milliseconds.
    /// </summary>
    private ProgressBarData CalculateProgressData(IMapObjectModel model)
    {
        if (model.TimeToNextState.TotalMilliseconds < 2.2250738585072014E-308)
            return null;

        var expireTime = model.StateExpiresDate - model.StateStartDate;
        var progressTime = Use<ITimeProvider>().GetTime() - model.StateStartDate;

        var data = new ProgressBarData()
        {
            LabelText = ToolHelper.StringifyTime(Convert.ToInt64(model.TimeToNextState.TotalMilliseconds)),
            Progress = (float)progressTime / expireTime
        };

        return data;
    }

    /// <summary>
    /// Maps the desert state to a label key. It is null for Busy and ReadyToGo, and any other state
    /// throws.
    /// </summary>
    public string NoLabelText
    {
        get
        {
            switch (DesertState)
            {
                case BreedingState.NoIsland:
                    return "no_desert_island";
                case BreedingState.NotCleaned:
                    return "desert_cave_not_build";
                case BreedingState.Busy:
                case BreedingState.ReadyToGo:
                    return null;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
    }

    /// <summary>
    /// StateId 2 maps to ReadyToGo, and any other id counts as Busy.
    /// </summary>
    public BreedingState FisrstState
    {
        get
        {
            return FirstBredingCaveModel.StateId == 2 ?
                BreedingState.ReadyToGo : BreedingState.Busy;

        }
    }

    /// <summary>
    /// No model gives NoIsland. A breeding place model gives ReadyToGo or Busy by the same StateId
    /// rule as the first cave. The ruin obstacle gives NotCleaned.
    /// </summary>
    public BreedingState DesertState
    {
        get
        {
            var desertModel = DesertBredingCaveModel;
            if (desertModel == null)
                return BreedingState.NoIsland;
	        var breedingPlaceModel = desertModel as BreedingPlaceMapObjectModel;
	        if (breedingPlaceModel != null)
	        {
		        var model = breedingPlaceModel;
		        return model.StateId == 2 ? BreedingState.ReadyToGo : BreedingState.Busy;
	        }
	        if (desertModel is DragonObstacleMapObjectModel)
	        {
		        return BreedingState.NotCleaned;
	        }
	        throw new ArgumentException("invalid desert cave");
        }
    }

    public int? FirstCaveId
    {
        get
        {
            return FirstBredingCaveModel.ItemId;
        }
    }

    public string DesertIsleType
    {
        get
        {
            // A constant, returned whatever the models hold.
            return "a2_island1";
        }
    }

    /// <summary>
    /// Null when no desert model exists, whether cave or ruin.
    /// </summary>
    public int? DesertCaveID
    {
        get
        {
            var desertModel = DesertBredingCaveModel;
            return desertModel == null ? (int?)null : desertModel.ItemId;
        }
    }
}
