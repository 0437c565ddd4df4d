using System;

namespace Assets.Scripts.Common.Managers
{
    /// <summary>
    /// The platform's own dialogs: each calls back with the button pressed (true for OK or yes).
    /// </summary>
    public interface ICommonListener
    {
        void ShowOkDialog(string title, string message, string okCaption, Action<bool> callback);

        void ShowYesNoDialog(string title, string message, string noCaption, string yesCaption, Action<bool> callback);

        void ShowRateUsDialog();
    }
}
