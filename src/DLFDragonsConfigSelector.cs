// DLFDragonsConfigSelector: the training centre's dragon list, a single choice of the dragon to train.
public class DLFDragonsConfigSelector : DragonSelectionListMediator
{
}
