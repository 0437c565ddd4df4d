using System;
using Guilds.Models;

/// <summary>
/// Moves the player to another island (a friend's, a guild member's, or home) through the shared
/// controller, raising loading start and complete around the switch. A switch asked for while one
/// runs is ignored; a switch ends when its task ends, refused or not.
/// </summary>
public class SwitchRoomController : ServiceBase, ISwitchRoomController
{
    private readonly ISharedController mSharedController;
    private readonly IGameCamera mGameCamera;
    private bool mSwitching;

    public event Action onSwitchRoomLoadingStart;
    public event Action onSwitchRoomLoadingComplete;

    public SwitchRoomController(ISharedController sharedController, IGameCamera gameCamera)
    {
        mSharedController = sharedController;
        mGameCamera = gameCamera;
    }

    public IGameCamera GameCamera
    {
        get { return mGameCamera; }
    }

    public void SwitchRoom(UserId hybridId)
    {
        if (mSwitching)
        {
            return;
        }
        mSwitching = true;
        if (onSwitchRoomLoadingStart != null)
        {
            onSwitchRoomLoadingStart();
        }
        mSharedController.OnSwitchRoomCompleted += OnSwitchRoomCompleted;
        ServerLoaderTask task = mSharedController.SwitchRoom(hybridId);
        if (task == null)
        {
            // The loader is already switching: that switch's completion ends this one too.
            return;
        }
        task.OnCancel += OnSwitchRoomTaskEnded;
        // A switch the server refused completes its task without the shared controller's completion.
        task.OnComplete += OnSwitchRoomTaskEnded;
    }

    private void OnSwitchRoomTaskEnded(ATask task)
    {
        task.OnCancel -= OnSwitchRoomTaskEnded;
        task.OnComplete -= OnSwitchRoomTaskEnded;
        OnSwitchRoomCompleted();
    }

    private void OnSwitchRoomCompleted()
    {
        mSharedController.OnSwitchRoomCompleted -= OnSwitchRoomCompleted;
        if (!mSwitching)
        {
            return;
        }
        mSwitching = false;
        if (onSwitchRoomLoadingComplete != null)
        {
            onSwitchRoomLoadingComplete();
        }
    }
}
