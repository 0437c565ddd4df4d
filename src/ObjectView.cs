/*
 * Keeps a model's scene object in step with the model. CreateGameView asks ResourceStorage for the
 * prefab named by StatePrefabId and shows a preview meanwhile. When the prefab arrives, the new
 * instance becomes the game view and the previous one stays in _tempGameObject until DestroyTemp.
 * Model state and view-state changes trigger the same reload through InitWithModel, and callbacks
 * waiting for a load are collected in ModelLoadingDone and run once by SendLoadDoneEvent. Effects
 * named by the model's state are created at the EffectPoint child and carried over between loads,
 * and clicks are forwarded to OnClick and OnRelease.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

public partial class ObjectView
{
   public event Action<IObjectView> OnSetGameView;
   public event Action<IObjectView> OnInitDone;
   
   public event Action<MouseProxyEvent> OnRelease;
   /// <summary>
   /// Starts as an empty delegate, but the OnClick setter accepts null, so Click still checks it.
   /// </summary>
   private Action<MouseProxyEvent> _onClick = delegate {};

   protected GameObject _gameObject;
   /// <summary>
   /// Previous game view, kept after SetGameInstance until DestroyTemp removes it or a restore puts
   /// it back.
   /// </summary>
   protected GameObject _tempGameObject;
   /// <summary>
   /// Placeholder shown while loading; while set, CurrentView and EffectPoint refer to it.
   /// </summary>
   private GameObject _previewObject;

   protected string _prefabId;
   private Transform _effectPoint;
   /// <summary>
   /// Latest prefab id requested; load callbacks for any other id are dropped.
   /// </summary>
   protected String _currentPrefabIdToLoad;

   // observer for model loading complette
   public event Action ModelLoadingDone;

   protected IObjectModel _model;

   protected bool _destroyed;
   /// <summary>
   /// True once a load has finished; cleared when a new load starts.
   /// </summary>
   protected bool _viewInitialized;

   protected bool _initStarted;
   
   //position storage for preview on show
   protected Vector3? _previewPos;

   protected EffectAnimationManager _effectManager;

   /// <summary>
   /// Live effects by effect id; CreateGameViewEffects replaces the whole dictionary on each pass.
   /// </summary>
   protected Dictionary<string, ViewStateEffectManager> _viewEffects = new Dictionary<string, ViewStateEffectManager>();
   protected IServiceContainer _container;

   /// <summary>
   /// Both subscriptions are removed again in Destroy.
   /// </summary>
   protected ObjectView(IObjectModel model, IServiceContainer container)
   {
      _model = model;
      model.OnStateIdChanged += StateIdChangedHandler;
      model.OnViewStateIdChanged += ViewStateIdChangedHandler;
      this._container = container;
   }

   public Action<MouseProxyEvent> OnClick
   {
      get { return _onClick; }
      set { _onClick = value; }
   }
   
   public GameObject GameView
   {
      get { return _gameObject; }
   }

   /// <summary>
   /// The outgoing object is kept in _tempGameObject rather than destroyed, and GetScripts runs
   /// again so click handlers end up on the new object.
   /// </summary>
   protected virtual void SetGameInstance(GameObject _object)
   {
      GetScripts(_gameObject);
      _tempGameObject = _gameObject;
      _gameObject = _object;
      GetScripts(_gameObject);
   }

   public GameObject CurrentView
   {
      get { return PreviewObject ?? GameView; }
   }

   public GameObject PreviewObject
   {
      get {return _previewObject;}
      set
      {
         _previewObject = value;
         if (_previewObject != null)
         {
            // Setting a preview lifts the real object to y 1000 to hide it; clearing the preview
            // does not bring it back, RecoverHiddenView does.
            if (_gameObject != null)
            {
               Vector3 moveawayVector = _gameObject.transform.position;
               moveawayVector.y = 1000;
               _gameObject.transform.position = moveawayVector;
            }

            GetScripts(_previewObject);
         }
      }
   }

   public virtual IObjectModel Model
   {
      get { return _model; }
   }

   /// <summary>
   /// Setting _destroyed makes pending prefab loads drop their results before all three objects are
   /// destroyed.
   /// </summary>
   public virtual void Destroy()
   {
      _destroyed = true;

      ModelLoadingDone = null;
      _model.OnStateIdChanged -= StateIdChangedHandler;
      _model.OnViewStateIdChanged -= ViewStateIdChangedHandler;

      Uninit();
   }
   
   protected void Uninit()
   {
      DestroyTemp();
      DestroyCurrent();
      DestroyPreview();
   }

   public virtual void Init(Action<IObjectView> done = null)
   {
      // The handlers run in this order after the load, and the event is cleared after firing, so
      // handlers added here run once.
      OnInitDone += delegate { InitDone(); };
      OnInitDone += done;
      OnInitDone += SendLoadDoneEvent;
      
      CreateGameView(() =>
      {
         // Creating lookd effects
         if (_model.ItemId != 0)
         {
            CreateGameViewEffects();
         }
         if (OnInitDone != null)
         {
            OnInitDone(this);
            OnInitDone = null;
         }
      });
   }

   public void NotifyGameViewSetup()
   {
      if (OnSetGameView != null)
      {
         OnSetGameView(this);
      }
      if (OnPrefabInstantiated != null)
      {
         OnPrefabInstantiated();
      }
   }

   protected virtual void CreatePreview()
   {
   }

   public virtual bool Initialized
   {
      get { return GameView != null && _viewInitialized; }
   }

   /// <summary>
   /// Runs done at once if the view is loaded; otherwise queues it for the next SendLoadDoneEvent,
   /// removing it first so the same delegate is not queued twice.
   /// </summary>
   public void InitWithModel(Action done)
   {
      if (Initialized)
      {
         done();
         return;
      }

      ModelLoadingDone -= done;
      ModelLoadingDone += done;
   }

   protected void SendLoadDoneEvent(IObjectView view)
   {
      if (ModelLoadingDone != null)
      {
         ModelLoadingDone.Invoke();
      }
      // Clearing after the call means each queued callback runs once; callbacks added later wait
      // for the next load.
      ModelLoadingDone = null;
   }

   protected virtual void GetScripts(GameObject obj)
   {
   }

   protected void DestroyTemp()
   {
      DestroyViewObject(_tempGameObject);
      _tempGameObject = null;
   }
      
   protected void DestroyCurrent()
   {
      DestroyViewObject(_gameObject);
      _gameObject = null;
   }

   protected void DestroyPreview()
   {
      DestroyViewObject(PreviewObject);
      PreviewObject = null;
      
      // Rebinds click handlers to the game view once the preview is gone.
      GetScripts(GameView);
   }
   
   private void DestroyViewObject(GameObject obj)
   {
      if (obj == null) return;
      
      // Cutting from EffectAnimationManager
      obj.transform.parent = null;

      // Unity destroys objects after the current frame, so island views are deactivated to vanish
      // at once.
      if (obj.gameObject.layer == LayerMask.NameToLayer("IslandView"))
      {
         obj.gameObject.SetActive(false);
      }
   
      UnityEngine.Object.Destroy(obj);
   }
   
   /// <summary>
   /// Undoes the lift applied by the PreviewObject setter by putting the game view back at y 0.
   /// </summary>
   protected void RecoverHiddenView()
   {
      if (_gameObject == null)
         return;
      Vector3 newPosition = _gameObject.transform.position;
      newPosition.y = 0;
      _gameObject.transform.position = newPosition;
   }
   
   protected void Click(MouseProxyEvent _event)
   {
      if (OnClick != null)
      {
         OnClick(_event);
      }
      return;
   }

   protected void Release(MouseProxyEvent _event)
   {
      if (OnRelease != null)
      {
         OnRelease(_event);
      }
      return;
   }

   public virtual int ViewId
   {
      get { return _model.ItemId; }
   }

   protected virtual void StateIdChangedHandler(ObjectModelEvent _event)
   {
      InitWithModel(TryRecreateView);
   }

   protected virtual void ViewStateIdChangedHandler(ObjectModelEvent _event)
   {
      InitWithModel(TryRecreateView);
   }

   /// <summary>
   /// Reloads for the current state; unlike Init it fires no init events.
   /// </summary>
   protected void TryRecreateView()
   {
      CreateGameView(() =>
      {
         // Creating lookd effects
         if (_model.ItemId != 0)
         {
            CreateGameViewEffects();
         }
      });
   }

   public virtual string StatePrefabId
   {
      get { return Model.DefinitionBase.ViewStates[Model.ViewStateId].Uri; }
   }

   protected virtual void CreateGameView(Action done)
   {
      var _prefabId = this.StatePrefabId;

      // this._prefabId is the id already shown and the local one the wanted id; a match finishes
      // at once without reloading.
      if (this._prefabId == _prefabId)
      {
         done();
         return;
      }
      
      _viewInitialized = false;

      CreatePreview();

      // Remembered so that an older request finishing after a newer one is ignored.
      _currentPrefabIdToLoad = _prefabId;

      GetGameViewPrefab(_prefabId, delegate(UnityEngine.Object _o)
      {
         if (_currentPrefabIdToLoad != _prefabId)
         {
            DebugLogs.D.Log( "Common", "Prefab \"" + _prefabId + "\" is no longer needed");
            return;
         }
         // Another load may have shown this id in the meantime.
         if (this._prefabId == _prefabId)
         {
            done();
            return;
         }

         // An empty id marks the view loaded without creating an object; the callback then arrives
         // synchronously with null.
         if (string.IsNullOrEmpty(_prefabId))
         {
            _viewInitialized = true;
            done();
            return;
         }

         // The new object is installed and put at ground height before the preview and previous
         // object are destroyed; done runs next and setup listeners are told last.
         SetGameInstance(CreateGameViewFromPrefab(_o));
         this._prefabId = _prefabId;

         _viewInitialized = true;
         
         RecoverHiddenView();
         DestroyPreview();
         DestroyTemp();

         done();

         NotifyGameViewSetup();
      });
   }
   
   /// <summary>
   /// Runs only on the local map and only when an EffectPoint exists; otherwise the current effects
   /// stay as they are.
   /// </summary>
   protected virtual void CreateGameViewEffects()
   {
      if (SocialManager.Instance.MapState != MapSocialState.LOCAL_MAP)
      {
         return;
      }
      
      List<string> targetEffects = _model.DefinitionBase.States[_model.StateId].ViewEffects;
      Dictionary<string, ViewStateEffectManager> viewEffects = new Dictionary<string, ViewStateEffectManager>();
      if (EffectPoint == null)
      {
         return;
      }

      List<string> preservedEffects = new List<string>();
      
      foreach (var effect in targetEffects)
      {
         // Effects already present keep running and are moved under the current effect point,
         // which may belong to a new object.
         if (_viewEffects.ContainsKey(effect))
         {
            preservedEffects.Add(effect);

            var value = _viewEffects[effect];
            if (value == null)
               continue;

            viewEffects.Add(effect, value);
            _viewEffects.Remove(effect);
            
            //Moving particles into new objects
            value.transform.parent = EffectPoint;
            value.transform.localPosition = Vector3.zero;
         }
         else
         {
            // Create effect
            GameObject obj = CreateEffect(effect);
            // When the effect has no ViewStateEffectManager a null entry is stored, which the
            // later loops skip.
            var viewEffectManager = obj.GetComponent<ViewStateEffectManager>();

            viewEffects.Add(effect, viewEffectManager);
            
            if (_effectManager != null)
            {
               _effectManager.TriggerEffect(effect, true);
            }
         }
      }

      // Destroy effects wich are not needed anymore
      foreach (var particles in _viewEffects.Values)
      {
         if (particles == null) continue;
         
         particles.transform.parent = null;
         
         if (_effectManager != null)
         {
            // Effects left in the old dictionary are not needed by the new state; they are
            // switched off in the animation manager by instance name without Unity's (Clone)
            // suffix, then destroyed.
            _effectManager.TriggerEffect(particles.gameObject.name.Replace("(Clone)", string.Empty), false);
         }
         
         UnityEngine.Object.Destroy(particles.gameObject);
      }
      
      _viewEffects = viewEffects;
      
      // Update effect state
      {
         // Only newly created effects are started, with the time spent in and left of the model
         // state in TimeProvider units; preserved effects keep their own progress.
         long currentDate = (long) TimeProvider.Instance.GetTime();
         double spentTime = currentDate - Model.StateStartDate;
         double amountTime = Model.StateExpiresDate - currentDate;

         foreach (KeyValuePair<string, ViewStateEffectManager> effect in _viewEffects)
         {
            var viewEffect = effect.Value;

            if (viewEffect == null) continue;
            
            if (!preservedEffects.Contains(effect.Key))
                viewEffect.EnableEffect(spentTime, amountTime);
         }
      }
   }

   protected virtual Transform EffectPoint
   {
      // Hack: for some reason the old _effectPoint is not destroyed, but it has no parent, so check it and update link
      get
      {
         if (CurrentView == null)
         {
            return null;
         }
         
         // The cached transform is looked up again when missing or not under the current view,
         // e.g. after the preview is replaced by the game view.
         if (this._effectPoint == null || !this._effectPoint.IsChildOf(CurrentView.transform))
         {
            this._effectPoint = CurrentView.transform.Find("EffectPoint");
         }
         return this._effectPoint;
      }
   }

   public bool GetHintPoint(out Vector3 result)
   {
      if (EffectPoint)
      {
         result = EffectPoint.position;
         return true;
      }
      else
      {
         result = new Vector3();
         return false;
      }
   }

   protected void GetGameViewPrefab(string prefabId, Action<UnityEngine.Object> callback)
   {
      // A destroyed view starts no load and never calls back, and a view destroyed while loading
      // drops the result.
      if (_destroyed)
      {
         DebugLogs.D.Log( "Common", "Loading canceled 1");
         return;
      }
      
      // A null or empty id calls back synchronously with null.
      if (string.IsNullOrEmpty(prefabId))
      {
         callback(null);
         return;
      }

      ResourceStorage.Instance.Get<UnityEngine.Object>(
         prefabId,
         this,
         delegate(UnityEngine.Object _o)
         {
            if (_destroyed)
            {
               DebugLogs.D.Log("Common", "Loading canceled 2");
               return;
            }

            // A missing prefab throws inside the storage callback.
            if (_o == null)
            {
               throw new Exception("No prefab \"" + prefabId + "\" in storage");
            }

            callback(_o);
         },
         false
         );
   }

   /// <summary>
   /// Subclasses override this to place the instance; the base puts it at a fixed spot with no
   /// rotation.
   /// </summary>
   protected virtual GameObject CreateGameViewFromPrefab(UnityEngine.Object prefab)
   {
      if (prefab == null) throw new System.ArgumentNullException("prefab");
      
      GameObject result = Object.Instantiate(prefab,new Vector3(100000f,0f,0f),Quaternion.identity) as GameObject;
      if (result == null) throw new System.Exception("Can't create a game object from prefab \"" + prefab.name + "\"");
      return result;
   }

   /// <summary>
   /// Loads the effect synchronously, places it at the effect point and parents it there; a missing
   /// prefab or effect point throws.
   /// </summary>
   public virtual GameObject CreateEffect(string effectId)
   {
      UnityEngine.Object prefab = ResourceStorage.Instance.Get<UnityEngine.Object>(effectId);
      if (prefab == null)
         throw new Exception("No prefab \"" + effectId + "\" in storage");

      Transform objEffectPoint = EffectPoint;
      if (objEffectPoint == null)
         throw new Exception("EffectPoint can't be null");

      GameObject result =
         Object.Instantiate(prefab, objEffectPoint.position, Quaternion.identity) as GameObject;
      if (result == null)
         throw new Exception("Can't create a game object from prefab \"" + effectId + "\"");

      result.transform.parent = objEffectPoint;
      return result;
   }

   public virtual void SetTimerVisible(bool visible)
   {
      if (_viewEffects.ContainsKey("ProgressBarEffect"))
      {
         // Only a progress bar stored as a ProgressBarTimer is toggled; visibility listeners are
         // told either way.
         ProgressBarTimer barTimer = this._viewEffects["ProgressBarEffect"] as ProgressBarTimer;
         if (barTimer != null)
         {
            barTimer.SetTimerVisible(visible);
         }
      }

      if (this.OnTimerVisibilityChanged != null)
      {
         this.OnTimerVisibilityChanged(visible);
      }
   }
   
   public event Action<bool> OnTimerVisibilityChanged;
}
