/*
 * Lets the player place each building a quest grants, one at a time, then sends all chosen spots
 * in a single "collect_quest_reward" action. SetTarget builds one RewardData per reward building
 * with a temporary negative item id and shows the first one. Each valid Confirm records the
 * current building's coordinates and rotation. While more buildings remain, it freezes the placed
 * one as a copied GameObject with a fake obstacle rect, then creates the next one. After the last
 * building, it removes all the copies and fake rects and sends the quest id with the coordinates
 * and rotation of every building. Cancel removes the copies and rects as well.
 */
using System;
using System.Collections.Generic;
using Scripts.Common.Helpers;
using UnityEngine;

public class QuestRewardTool : AMapToolBase
{
    /// <summary>
    /// The quest being rewarded; its TypeId is sent as quest_id.
    /// </summary>
    private QuestDefinition _questDefinition;

    /// <summary>
    /// Placement state for one reward building. ItemId is the temporary negative id that keys its
    /// fake obstacle rect; Coords holds the map x and z of the placed view; View is the frozen copy
    /// left on the map once the tool moves to the next building.
    /// </summary>
    private class RewardData
    {
        public int ItemId { get; set; }

        public bool Placed { get; set; }

        public MapObjectDefinition Definition { get; set; }

        public Vector2 Coords { get; set; }

        public int Rotation { get; set; }

        public GameObject View { get; set; }
    }

    /// <summary>
    /// Kept in BuildingsReward order, which is both the placement order and the index used as a key
    /// in the sent payload.
    /// </summary>
    private List<RewardData> _rewards;
    /// <summary>
    /// The entry being dragged now; Confirm finds its position in the list with IndexOf.
    /// </summary>
    private RewardData _currentReward;

    public QuestRewardTool(IServiceContainer container, IMapObjectDragger dragger)
            : base(container, dragger)
        {
        }

    public override string Name { get { return "buy"; } }

    public override bool CancelsWhenDisabled { get { return true; } }

    /// <summary>
    /// Throws if the target is not a QuestDefinition or if any reward id has no
    /// MapObjectDefinition. An empty reward list makes SetCurrentReward(0) throw on the list index.
    /// </summary>
    public override void SetTarget(object target)
        {
            _questDefinition = target as QuestDefinition;
            if (_questDefinition == null)
                throw new Exception("_target for QuestRewardTool only can be of QuestDefinition type");

            var rewards = _questDefinition.BuildingsReward;

            _rewards = new List<RewardData>();

            // Ids count down from -1, so three rewards get -1, -2 and -3, one distinct key per
            // fake obstacle rect.
            var itemId = -1;
            foreach (var reward in rewards)
            {
                var def = _container.Use<IDataCenter>().Definitions.GetDefinition<MapObjectDefinition>(reward);

                if (def == null)
                    throw new Exception("_target def in QuestRewardTool is not MapObjectDefinition");

                _rewards.Add(new RewardData
                        {
                            Placed = false,
                            Definition = def,
                            Coords = Vector2.zero,
                            Rotation = 0,
                            ItemId = itemId,
                        });

                itemId--;
            }

            SetCurrentReward(0);
        }

    /// <summary>
    /// Builds a model for the reward at index, starting from a JS value with the type id, the
    /// temporary item id, the dragger's valid position and state_id 2. Creating the view is
    /// asynchronous: _targetView is assigned and put on the map only inside the Init callback.
    /// </summary>
    private void SetCurrentReward(int index)
        {
            _currentReward = _rewards[index];

            _targetDefinition = _currentReward.Definition;
            // Only x and z are used: x becomes "x" and z becomes "y" in the map coordinates below.
            var targetPosition = _dragger.GetValidPosition(_targetDefinition);

            var itemId = _currentReward.ItemId;
            var targetJsValue = JsHelper.JSValueUtil(_container.Use<IConfig>().Factory).ConvertToJsValue(new Dictionary<string, object>
                                                                                       {
                                                                                           {
                                                                                               "type_id", _targetDefinition.TypeId
                                                                                               },
                                                                                           {
                                                                                               "item_id", itemId
                                                                                               },
                                                                                           {
                                                                                               "coords", new Dictionary<string, float>
                                                                                                             {
                                                                                                                 {
                                                                                                                     "x", targetPosition.x
                                                                                                                     },
                                                                                                                 {
                                                                                                                     "y", targetPosition.z
                                                                                                                     }
                                                                                                             }
                                                                                               },
                                                                                           {
                                                                                               "state", new Dictionary
                                                                                                            <string, int>
                                                                                                            {
                                                                                                                {
                                                                                                                    "state_id",
                                                                                                                    2
                                                                                                                    }
                                                                                                            }
                                                                                               }
                                                                                       });
            _targetModel = (MapObjectModel)_container.Use<IObjectModelFactory>().Create(_targetDefinition, targetJsValue);
            // The JS value is released right after the model is built from it, before the null
            // check, so it is released whether or not creation worked.
            _container.Use<IConfig>().Factory.ReleaseObject(targetJsValue);

            if (_targetModel == null)
                throw new Exception("Can't create model in QuestRewardTool");

            var view = _container.Use<IMapFactory>().CreateView(_targetModel) as IMapObjectView;
            view.Init(v =>
                          {
                              _targetView = view;
                              if (_targetView == null)
                                  throw new Exception("Can't create view in QuestRewardTool");

                              SetEditObjectShader();

                              _container.Use<IMapView>().AddObjectView(_targetView);

                              CreateHighlight();

                              MoveCameraToObject(targetPosition, _targetDefinition); // after creation of highlight!

                              // Checks the starting spot using the temporary item id, so the
                              // dragger knows which obstacle belongs to this object.
                              _dragger.ValidateInitialPosition(_targetView.GetGridBounds(), _targetModel.ItemId);
                          });
        }

    public override void ResetTarget()
        {
        }

    public override bool CapturedDrag { get { return true; } }

    /// <summary>
    /// Dragging starts only when the press lands on the current reward's view; a missing obstacle
    /// type is passed as 0.
    /// </summary>
    public override void OnClick(MouseProxyEvent e)
        {
            if (e.TargetView == _targetView)
            {
                _dragger.StartDrag(_targetView, (_targetModel.Definition.ObstacleType ?? 0));
            }
        }

    public override void OnRelease(MouseProxyEvent e)
        {
            if (e.TargetView == _targetView)
            {
                _dragger.StopDrag();
            }
        }

    /// <summary>
    /// Becomes true once the last reward is confirmed and stays true until ResetState clears it.
    /// </summary>
    private bool _allSet = false;

    public bool AllSet { get { return _allSet; } }

    public void ResetState()
    {
        _allSet = false;
    }

    /// <summary>
    /// Always returns true. On an invalid position, it only plays the decline sound and leaves the
    /// current reward where it is.
    /// </summary>
    public override bool Confirm()
        {
            if (_dragger.IsValidPosition)
            {
                // Stores the view's x and z as the reward's map x and y.
                _currentReward.Coords = new Vector2(_targetView.Position.x, _targetView.Position.z);
                _currentReward.Rotation = _targetView.Rotation;
                _currentReward.Placed = true;

                var nextIndex = _rewards.IndexOf(_currentReward) + 1;

                if (nextIndex < _rewards.Count)
                {
                    // SaveFakeObject must run before SetCurrentReward, because it works on
                    // _targetView and _currentReward while they still point at the building just
                    // placed.
                    SaveFakeObject();

					FxSoundManager.Instance.SoundManager.Play("click");
                    SetCurrentReward(nextIndex);
                }
                else
                {
                    _allSet = true;
                    // The frozen copies and fake rects are removed before the action is sent.
                    DeleteFakeObjects();

                    var rewards = new Dictionary<string, object>();

                    // Payload keys are "0", "1" and so on in list order. The coordinates are cast
                    // to int, which truncates toward zero: 12.7 gives 12 and -3.5 gives -3.
                    for (var i = 0; i < _rewards.Count; ++i)
                    {
                        var reward = _rewards[i];
                        rewards.Add(i.ToString(), new Dictionary<string, object>
                                                      {
                                                          {
                                                              "coords", new Dictionary<string, object>
                                                                            {
                                                                                {
                                                                                    "x", (int) reward.Coords.x
                                                                                    },
                                                                                {
                                                                                    "y", (int) reward.Coords.y
                                                                                    }
                                                                            }
                                                              },
                                                          {
                                                              "rotation", reward.Rotation
                                                              },
                                                      });
                    }

                    var args = new Dictionary<string, object>
                                   {
                                       {
                                           "quest_id", _questDefinition.TypeId
                                           },
                                       {
                                           "data", rewards
                                           }
                                   };

                    _dragger.DestroyHighlights();
					FxSoundManager.Instance.SoundManager.Play("click");
                    _container.Use<ISharedController>().OnAction("collect_quest_reward", args);
                }
            } else {
				FxSoundManager.Instance.SoundManager.Play("decline");
			}

            return true;
        }

    public override void Cancel()
        {
			// The decline sound plays even when there is no view; with no current view, nothing is
			// stopped or deleted.
			FxSoundManager.Instance.SoundManager.Play("decline");

			if (_targetView == null)
                return;

            _dragger.StopDrag();
            _dragger.DestroyHighlights();

            DeleteFakeObjects();
        }

    /// <summary>
    /// Registers the placed view's grid bounds as a fake obstacle under the reward's temporary id.
    /// It then clones the view's GameInstance as a static copy, removes the "DragHighlight(Clone)"
    /// child from the copy, and destroys the live view so the next reward can get its own.
    /// </summary>
    private void SaveFakeObject()
    {
        RemoveHighlight();

        var gridBounds = _targetView.GetGridBounds();
        var obstacleRect = new ObstacleRect
                               {
                                   X = gridBounds.X,
                                   Y = gridBounds.Y,
                                   Width = gridBounds.Width,
                                   Height = gridBounds.Height
                               };

        _container.Use<IDataCenter>().MapObstaclesProxy.AddFakeObstacleRect(_targetModel.ItemId, obstacleRect);

        _currentReward.View = UnityEngine.Object.Instantiate(_targetView.GameInstance);
        UnityEngine.Object.Destroy(_currentReward.View.transform.Find("DragHighlight(Clone)").gameObject);

		_container.Use<IMapView>().RemoveObjectView(_targetView);
		_targetView.Destroy();
        _targetView = null;
    }

    private void DeleteFakeObjects()
    {
        RemoveHighlight();

        // A fake rect is removed for every reward id, including rewards never frozen.
        foreach (var reward in _rewards)
        {
            if (reward.View != null)
            {
                UnityEngine.Object.Destroy(reward.View);
                reward.View = null;
            }

			_container.Use<IDataCenter>().MapObstaclesProxy.RemoveFakeObstacleRect(reward.ItemId);
        }

        // The live view of the reward in progress is removed from the map separately, since it has
        // no copy.
        if (_targetView != null)
        {
            _container.Use<IMapView>().RemoveObjectView(_targetView);
            _targetView.Destroy();
            _targetView = null;
        }
    }

    public override void AdditionalAction(AdditionalAction action)
        {
            base.AdditionalAction(action);

            if (action == global::AdditionalAction.ROTATE)
            {
                // After a rotation, the position is checked again with item id 0 rather than the
                // reward's temporary id.
                _dragger.ValidateInitialPosition(_targetView.GetGridBounds(), 0);
            }
        }
}
