using System;
using UnityEngine;

public class DLFShiftButton : MonoBehaviour
{
    /// The time shifting state.
    private bool mIsTimeShifted;

    /// Mediator for handling of the button type and state via NGUI UIButton
    [SerializeField]
    private UIButton mButtonMediator;

    /// Collider of the button.
    private BoxCollider buttonCollider;

    /// The state of the toggle.
    private bool mIsEnabled = true;

    /// Event which is triggered when the time shifting occurs.
    public event Action<bool> OnIsShifted;

    public void Awake()
    {
        // Cached once here; EnableBattleTimeShifting toggles this collider, so mButtonMediator
        // must have a BoxCollider.
        buttonCollider = mButtonMediator.GetComponent<BoxCollider>();
    }

    private void Start()
    {
        // Anchor background to ui root.
        var buttonBackground = GetComponent<UIWidget>();
        if (buttonBackground != null)
        {
            buttonBackground.AnchorToUIRoot();
        }
    }

    /// <summary>
    /// Handle time shifting logic via the button state.
    /// </summary>
    private void Update()
    {
        // Is the button enabled?
        if (mIsEnabled)
        {
            // Is the button pressed?
            if (mButtonMediator.state == UIButtonColor.State.Pressed)
            {
                // Set every frame while held, but the setter only acts on a change, so timeScale
                // and listeners are touched once per press.
                IsTimeShifted = true;
            }
            else
            {
                // Any non-pressed state, including hover, drops speed back to normal.
                ResetBattleTimeShifting();
            }
        }
        else if (mButtonMediator.state != UIButtonColor.State.Disabled)
        {
            // While disabled the visual state is forced to Disabled each frame in case something
            // else changed it.
            mButtonMediator.SetState(UIButtonColor.State.Disabled, true);
        }
    }

    /// <summary>
    /// Gets or sets a value indicating whether this instance is time shifted.
    /// </summary>
    /// <value><c>true</c> if this instance is time shifted; otherwise, <c>false</c>.</value>
    public bool IsTimeShifted 
    {
        get
        {
            return mIsTimeShifted;
        }
        set
        {
            if (mIsTimeShifted != value)
            {
                // Speed-up doubles global Time.timeScale, affecting every scaled timer in the
                // game, not just battle.
                mIsTimeShifted = value;
                
                // Change the time scale in the relevant way.
                Time.timeScale = mIsTimeShifted ? 2.0f : 1.0f;

                // If enabled inform of the occurrence (listeners).
                if (mIsTimeShifted && (OnIsShifted != null))
                {
                    // Listeners are told only when shifting starts, never when it stops.
                    OnIsShifted(mIsTimeShifted);
                }
            }
        }
    }

    /// <summary>
    /// When the application loses the focus the toggle state will reset.
    /// </summary>
    /// <param name="_focus">The focus.</param>
    public void OnApplicationFocus(bool _focus)
    {
        if (!_focus)
        {
            // Losing focus would leave timeScale at 2 with no release event, so speed is reset
            // here.
            ResetBattleTimeShifting();
        }
    }

    /// <summary>
    /// When the application resumes the toggle state will reset.
    /// </summary>
    /// <param name="_pause">The pause.</param>
    public void OnApplicationPause(bool _pause)
    {
        if (!_pause)
        {
            // Reset on resume, when pause becomes false, for the same reason as losing focus.
            ResetBattleTimeShifting();
        }
    }

    /// <summary>
    /// Resets the time shifting on the current button.
    /// </summary>
    public void ResetBattleTimeShifting()
    {
        IsTimeShifted = false;

        // Skipped while disabled so the Disabled visual set in Update is not overwritten.
        if (mButtonMediator.state != UIButtonColor.State.Normal && mIsEnabled)
        {
            mButtonMediator.SetState(UIButtonColor.State.Normal, true);
        }
    }

    /// <summary>
    /// Enables the battle time shifting on the current button.
    /// </summary>
    /// <param name="_enabled">If set to <c>true</c> _enabled.</param>
    public void EnableBattleTimeShifting(bool _enabled)
    {
        // Turning off the collider stops touch input so the button can no longer reach Pressed.
        buttonCollider.enabled = _enabled;
        IsTimeShifted = false;
        mIsEnabled = _enabled;
    }

    /// <summary>
    /// Called when object is disabled. Resets the toggle state.
    /// </summary>
    private void OnDisable()
    {
        // Ensures timeScale returns to 1 if the button is hidden while held.
        IsTimeShifted = false;
    }
}
