/*
 * Screen contract: four layering flags plus the Init, Uninit and Close lifecycle used with a
 * screen manager.
 */
namespace NGUITest
{
    public interface IGameScreen
    {
        bool IsModal { get; }

        bool IsPersistent { get; }

        bool IsStatic { get; }

        bool IsTopLevel { get; }

        /// <param name="_screenManager">Screen manager</param>
        void Init(IScreenManager _screenManager);

        void Uninit();

        void Close();
    }
}
