// Battle loading screen: both players' names and avatars while the arena loads,
// then the closing animation, after which the battle starts.
using System;
using System.Collections;
using UnityEngine;

public class DLFScreenBattleLoadingMediator : GuiMediatorBaseViewModel<DialogViewModel>, IServiceBase
{
    public enum ScreenState
    {
        WAITING_LOADING,
        FINAL_ANIMATION
    }

    [SerializeField] private UILabel mPlayerName;
    [SerializeField] private UILabel mEnemyName;
    [SerializeField] private UITexture mPlayerAvatar;
    [SerializeField] private UITexture mEnemyAvatar;
    [SerializeField] private GameObject mLoadingIndicator;
    [SerializeField] private float mFinalAnimationTime = 1f;

    public ScreenState State { get; private set; }

    public override ViewType ViewType
    {
        get { return ViewType.Dialog; }
    }

    /// <summary>Shows both sides and registers the screen, so the task that ends loading finds it.</summary>
    public void Init(string playerName, string enemyName, Texture playerAvatar, Texture enemyAvatar, ScreenState state, Action onStateDone)
    {
        mPlayerName.text = playerName;
        mEnemyName.text = enemyName;
        mPlayerAvatar.mainTexture = playerAvatar;
        mEnemyAvatar.mainTexture = enemyAvatar;
        _container.UnRegister<DLFScreenBattleLoadingMediator>();
        _container.RegisterInstance<DLFScreenBattleLoadingMediator>(this);
        ChangeScreenState(state, onStateDone);
    }

    /// <summary>WAITING_LOADING shows the loading indicator; FINAL_ANIMATION hides it and calls back when the animation is over.</summary>
    public void ChangeScreenState(ScreenState state, Action onStateDone)
    {
        State = state;
        StopAllCoroutines();
        NGUITools.SetActive(mLoadingIndicator, state == ScreenState.WAITING_LOADING);
        if (state == ScreenState.FINAL_ANIMATION)
            StartCoroutine(FinalAnimation(onStateDone));
        else if (onStateDone != null)
            onStateDone();
    }

    public void OnContainerSet()
    {
    }

    private IEnumerator FinalAnimation(Action onDone)
    {
        yield return new WaitForSeconds(mFinalAnimationTime);
        if (onDone != null)
            onDone();
    }
}
