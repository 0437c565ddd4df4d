/// <summary>
/// Model whose constructor takes a cell size but stores nothing.
/// </summary>
public class TileMapModel
{
	#region Constructor

	public TileMapModel(int _cellSize)
	{
		
	}

	#endregion
}
