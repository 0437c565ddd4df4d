using System;
using UnityEngine;

/// <summary>The IObjectView side of ObjectView: the game instance names, the init-done and instantiated hooks, the services.</summary>
public partial class ObjectView : IObjectView
{
   public event Action OnPrefabInstantiated;

   public GameObject GameInstance
   {
      get { return GameView; }
   }

   public GameObject CurrentInstance
   {
      get { return CurrentView; }
   }

   public GameObject PreviewInstance
   {
      get { return PreviewObject; }
      set { PreviewObject = value; }
   }

   /// <summary>Runs when Init has created the game view, before the caller's callback.</summary>
   protected virtual void InitDone()
   {
   }

   /// <summary>Runs the action now when the game instance exists, else once it has been set up.</summary>
   protected void WhenInstantiated(Action action)
   {
      if (GameView != null)
      {
         action();
         return;
      }
      Action once = null;
      once = delegate
      {
         OnPrefabInstantiated -= once;
         action();
      };
      OnPrefabInstantiated += once;
   }

   /// <summary>Gives the effect point's position once the view is loaded; null when it has none.</summary>
   public void GetEffectPoint(Action<Vector3?> done)
   {
      InitWithModel(delegate
      {
         Transform point = EffectPoint;
         done(point != null ? point.position : (Vector3?)null);
      });
   }

   protected T Use<T>() where T : class, IServiceBase
   {
      return _container.Use<T>();
   }
}
