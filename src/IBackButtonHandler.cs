// GUI framework: a view that handles the back key itself.
public interface IBackButtonHandler
{
    void OnBackButton();
}
