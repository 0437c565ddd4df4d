
/// <summary>
/// Switches game scenes and reports current, previous, scene view model and loading state.
/// </summary>
public interface IScenesController : IServiceBase{
	void SwitchSceneTo(GameScene toScene);
    GameScene CurrentScene { get; }
    GameScene PreviousScene { get; }
    ISceneViewModel CurrentSceneViewModel { get; }
    LoadingSceneSate State { get; }
}
