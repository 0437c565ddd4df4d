// GUI framework: one view binding, run with the view model.
public interface IPair<in T> where T : class, IViewModel
{
    void Execute(T vm);
}
