/*
 * Contract for opening screens by id and closing screen instances.
 */
namespace NGUITest
{
    public interface IScreenManager
    {
        void ShowScreen(string _screenId);

        void CloseScreen(IGameScreen _screen);
    }
}
