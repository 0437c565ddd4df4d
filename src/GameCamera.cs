// Map camera service: the scene's main camera with its mover, sphere mover and arc mover, kept inside the world bounds.
using UnityEngine;

public class GameCamera : IGameCamera, ICameraPlaneMover
{
    private IWorldBoundsModel mWorldBounds;

    /// <summary>Takes the scene's main camera (made when the scene has none) and fits it with the movers.
    /// Touches on map objects reach the view input first by its higher priority.</summary>
    public GameCamera(ViewInput _viewInput)
    {
        Camera = Camera.main;
        if (Camera == null)
        {
            var go = new GameObject("Main Camera");
            go.tag = "MainCamera";
            // Placed as the scene places it: above the map, looking down at its first island's middle.
            go.transform.position = new Vector3(32, 40, -8);
            go.transform.rotation = Quaternion.Euler(45, 0, 0);
            Camera = go.AddComponent<Camera>();
        }
        GameObject owner = Camera.gameObject;
        CameraArcMover = owner.GetComponent<ArcMover>() ?? owner.AddComponent<ArcMover>();
        CameraCollisionDisabler = owner.GetComponent<CollisionDisabler>() ?? owner.AddComponent<CollisionDisabler>();
        SphereMover = owner.GetComponent<SphereMover>();
        if (SphereMover == null)
        {
            SphereMover = owner.AddComponent<SphereMover>();
            // The sphere mover runs only between CameraMover.Init and Uninit.
            SphereMover.enabled = false;
        }
        Mover = null;
        foreach (var mover in owner.GetComponents<CameraMover>())
        {
            if (!(mover is SphereMover))
                Mover = mover;
        }
        if (Mover == null)
        {
            if (owner.GetComponent<SphereCollider>() == null)
                owner.AddComponent<SphereCollider>();
            Mover = owner.AddComponent<CameraMover>();
        }
        Mover.mArchMover = CameraArcMover;
        Mover.mSpereMover = SphereMover;
    }

    public Camera Camera { get; private set; }

    /// <summary>The plane mover that pans, zooms, turns and tilts the map.</summary>
    public CameraMover Mover { get; private set; }

    public Vector3 LookToPoint
    {
        get { return Mover.LookPosition; }
    }

    public SphereMover SphereMover { get; private set; }

    public CollisionDisabler CameraCollisionDisabler { get; private set; }

    public ArcMover CameraArcMover { get; private set; }

    public IInputListener Listener
    {
        get { return Mover; }
    }

    public bool IsDisposed { get; private set; }

    public void SetContainer(IServiceContainer container)
    {
    }

    public void OnContainerSet()
    {
    }

    public void MoveTo(Vector3 position)
    {
        Mover.MoveTo(position);
    }

    public void MoveTo(Vector3 position, float speed)
    {
        Mover.MoveTo(position, speed);
    }

    public void MoveTo(IMapObjectView view)
    {
        Mover.MoveTo(view);
    }

    /// <summary>Jumps there at once: the look point goes straight to the target.</summary>
    public void LocateTo(Vector3 position)
    {
        Mover.MoveTo(position, 1f / Mathf.Max(Time.deltaTime, 0.0001f));
    }

    /// <summary>The camera's look point is held inside the model's bounds, and follows them as they change.</summary>
    public void RegisterWorldBoundsModel(IWorldBoundsModel model)
    {
        UnRegisterWorldBoundsModel();
        mWorldBounds = model;
        if (model == null)
            return;
        model.WorldBoundsChanged += Mover.OnWorldBoundsChanged;
        Mover.OnWorldBoundsChanged(model.CenterOfAvailableArea, model.RadiusOfAvailableArea);
    }

    public void UnRegisterWorldBoundsModel()
    {
        if (mWorldBounds != null)
            mWorldBounds.WorldBoundsChanged -= Mover.OnWorldBoundsChanged;
        mWorldBounds = null;
    }
}
