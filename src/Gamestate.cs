/// <summary>
/// The game states Manager.state holds; a new scene starts at INGAME.
/// </summary>
public enum Gamestate
{
	INGAME,
	SAVELOAD
}
