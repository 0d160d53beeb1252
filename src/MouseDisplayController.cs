// Shows the mouse cursor that fits what lies under the mouse.
public class MouseDisplayController
{
	private CursorType _cursor = CursorType.NORMAL;

	public void changeCursor (CursorType type)
	{
		// Logs only on a change, so calling this every frame with the same type prints nothing.
		if (_cursor != type) {
			_cursor = type;
			Manager.logger.info ("Cursor: " + type);
		}
	}

	public void changeCursor (bool hasInteraction, bool canInteract, bool inRange, bool givesItem, bool needsItem)
	{
		// Order matters: range is tested before canInteract, so an out-of-range object shows
		// OUT_OF_RANGE even if it could not be used.
		if (!hasInteraction) {
			changeCursor (CursorType.LOOK);
		} else if (!inRange) {
			changeCursor (CursorType.OUT_OF_RANGE);
		} else if (!canInteract) {
			changeCursor (CursorType.CANNOT_USE);
		} else if (givesItem) {
			changeCursor (CursorType.TAKE);
		} else if (needsItem) {
			changeCursor (CursorType.USE_ITEM);
		} else {
			changeCursor (CursorType.USE);
		}
	}
}
