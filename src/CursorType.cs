/// <summary>
/// The cursors MouseDisplayController can show; NORMAL is the one it starts with.
/// </summary>
public enum CursorType
{
	NORMAL,
	LOOK,
	PUTT_ON,
	USE,
	TAKE,
	USE_ITEM,
	CANNOT_USE,
	OUT_OF_RANGE
}
