// Cursor kinds: one for each sprite CursorManager shows.
public enum Cursors
{
	Default,
	Coin,
	Dig,
	Eat,
	Egg,
	Move,
	Selection,
	Shovel,
	Turn,
	Watch
}
