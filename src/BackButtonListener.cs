/*
 * Turns an Escape key press into a back action for the topmost UI. Update checks the key each
 * frame and calls OnInputCatched, which gives an open dialog priority over the current screen. It
 * then calls that mediator's own handler, ignores the press, or falls back to closing the dialog
 * or showing the main screen.
 */
using UnityEngine;

public class BackButtonListener : MonoBehaviour
{
	private void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			OnInputCatched();
		}
	}

	/// <summary>
	/// Returns false without acting during the tutorial or if either manager is null; otherwise
	/// returns true, even when the press was ignored.
	/// </summary>
	public bool OnInputCatched()
	{
		if (TutorialModel.InTutorial)
		{
			return false;
		};

		if (GUIManager.I.Dialog == null)
		{
			return false;
		}

		if (GUIManager.I.Screen == null)
		{
			return false;
		}

        if (GUIManager.I.Dialog.Current != null)
		{
			// Loading and dragon-selection dialogs swallow the press.
			if (GUIManager.I.Dialog.Current is DialogLoadingMediator)
			{
			
			}
			else if (GUIManager.I.Dialog.Current is DialogMarketMediator)
			{
				((DialogMarketMediator)GUIManager.I.Dialog.Current).OnSurrenderPressed();
			}
			else if (GUIManager.I.Dialog.Current is DLFDialogLeagueFinishedMediator)
			{
				((DLFDialogLeagueFinishedMediator)GUIManager.I.Dialog.Current).CollectReward();
			}
			else if (GUIManager.I.Dialog.Current is DLFDialogBattleDragonSelectionMediator)
			{
			
			}
			else if (GUIManager.I.Dialog.Current is DLFDialogTournamentMediator)
			{
                // Closes only if the dialog reports it is listening for back.
                if (((DLFDialogTournamentMediator)GUIManager.I.Dialog.Current).BackButtonListening())
                {
                    ((DLFDialogTournamentMediator)GUIManager.I.Dialog.Current).OnClosePress();
                }
			}
			else
			{
				GUIManager.I.Dialog.CloseDialog(GUIManager.I.Dialog.Current);
			}
		}
		else
		{
			// Battle loading and countdown screens ignore the press.
			if (GUIManager.I.Screen.Current is DLFScreenBattleLoadingMediator)
			{
				
			}
			else if (GUIManager.I.Screen.Current is DLFScreenBattleCountDownMediator)
			{
				
			}
			else if (GUIManager.I.Screen.Current is DLFScreenBattleHUDMediator)
			{
				// Surrender is offered only while the skill bar is visible.
				if (((DLFScreenBattleHUDMediator)GUIManager.I.Screen.Current).IsSkillBarVisible())
				{
					((DLFScreenBattleHUDMediator)GUIManager.I.Screen.Current).onSurrenderPressed();
				}
			}
			else if (GUIManager.I.Screen.Current is DLFScreenLeagueMediator)
			{
				((DLFScreenLeagueMediator)GUIManager.I.Screen.Current).OnClosePress();
			}
			else if(GUIManager.I.Screen.Current is DLFScreenTrainingCenterMediator)
			{
				((DLFScreenTrainingCenterMediator)GUIManager.I.Screen.Current).OnBackButtonPress();
			}
			else if (GUIManager.I.Screen.Current is ScreenMainMediator)
			{
				((ScreenMainMediator)GUIManager.I.Screen.Current).onSurrenderPressed();
			}
			else
			{
				GUIManager.I.Screen.ShowMainScreen();
			}
		}

		return true;
	}
}
