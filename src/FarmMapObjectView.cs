/*
 * Shows a farm plot, opens the farm screen on tap and passes timer visibility on to the view of
 * the crop whose ID the model holds. After init it recreates that crop's view and links it back to
 * this farm. A pending quest hint replaces the normal tap once, then its flag is cleared. That
 * hint either opens the farm screen and highlights the collect or speed-up button, or opens crop
 * selection. Growth effects live under one "GrowEffect" child so they can be removed together.
 */
using System;
using GameData.Models.Map;
using UnityEngine;
using Object = UnityEngine.Object;

public class FarmMapObjectView : MapObjectView<FarmMapObjectModel>
{
	/// <summary>
	/// View for FarmMapObject
	/// </summary>
	public FarmMapObjectView(FarmMapObjectModel model, IServiceContainer container) : base (model, container)
	{}

	protected override void InitDone()
	{
		base.InitDone();
		RestoreCrops();
	}

	public override void ShowScreen()
	{
		var stateId = Model.StateId;
		if (Model.NeedQuestHint)
		{
			OnShowFromQuest();
			Model.NeedQuestHint = false;
		}
		else
		{
			if (!Initialized)
			{
				return;
			}

			// No screen opens for a grown crop or in states 1 and 3.
			if (Model == null || Model.CropIsGrown)
			{
				return;
			}
			else if(stateId == 1 || stateId == 3)
			{
				return;
			}
			GuiManager.I.ShowScreen<ScreenFarmMediator>().Init(this);
		}
	}

	private void OnShowFromQuest()
	{
		var questParams = Model.QuestServiceParams;
		if (questParams == null)
		{    
			DebugLogs.D.LogWarning("Quests", "Warning, empty quest params");
			return;
		}

		if (Model.QuestHintCases == QuestHintCases.case1)
		{
			GuiManager.I.ShowScreen<ScreenFarmMediator>().Init(this);
			if (Model.CropIsGrown)
			{
				QuestHintPool.HighlightUIButton("CollectBtn");
			}
			else
			{
				QuestHintPool.HighlightUIButton("SpeedUpBtn");
			}
		} 
		else if(Model.QuestHintCases == QuestHintCases.case2)
		{
			// The quest's "type_id" parameter is passed on as a string.
			GuiManager.I.ShowDialog<DialogCropSelectionMediator>().Init(Model, Model.QuestServiceParams["type_id"].ToString());
		}
	}

	public Transform GetCropTargets()
	{
		if (GameInstance == null)
		{
			throw new Exception("can't get crop targets");
		}
		return GameInstance.transform.Find("Targets");
	}

	public override void SetTimerVisible(bool visible)
	{
		base.SetTimerVisible(visible);
		var model = Model;
		if (model == null)
		{
			return;
		}
		var cropId = model.CropId;
		// A crop ID of 0 is skipped, so no crop view is looked up.
		if (cropId == 0)
		{
			return;
		}
		var view = this.Use<IMapView>().GetView(cropId) as CropObjectView;
		if (view != null)
		{
			view.SetTimerVisible(visible);
		}
	}

	public void SetCropGrowthEffect(bool enable)
	{
		WhenInstantiated(()=>
			{
				if (enable)
				{
					// An existing GrowEffect child means effects are already shown, so none are
					// duplicated.
					if (this.GameInstance.transform.Find("GrowEffect") != null)
					{
						return;
					}
					var pivot = new GameObject("GrowEffect");
					pivot.transform.parent = this.GameInstance.transform;
					var targets = GetCropTargets();
					int childCount = targets.childCount;
					// One effect is placed at the world position of each child of "Targets".
					for (int i = 0; i < childCount; i++)
					{
						Vector3 pos = targets.GetChild(i).position;
						Object staticEffect = ResourceStorage.Instance.Get<Object>("FoodGrowingEffect");
						this.Use<Instantiator>().Instantiate(pivot.transform, (GameObject)staticEffect, pos, Quaternion.identity);
					}
				}
				else
				{
					var pivot = this.GameInstance.transform.Find("GrowEffect");
					if (pivot == null)
					{
						return;
					}
					var pivotGO = pivot.gameObject;
					if (pivotGO == null)
					{
						return;
					}
					Object.Destroy(pivotGO);
				}
			});
	}

	public void RestoreCrops()
	{
		WhenInstantiated(() =>
			{
				var crop = this.Use<IDataCenter>().ModelsPool.GetObjectModel(Model.CropId);
				if (crop != null)
				{
					var view = this.Use<IGameObjectsMediator>().RecreateView(crop, false) as CropObjectView;
					if (view != null)
					{
						view.SetFarm(this);
					}
				}
			});
	}
}
