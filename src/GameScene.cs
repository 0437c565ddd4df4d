// The game's scenes, as SceneUpdater and the battle code switch between them.
public enum GameScene
{
    MainMenu,
    Main,
    Battle
}
