/// <summary>
/// Lets an object's highlight type be set and read back.
/// </summary>
public interface IHighlighter
{
	void setHighlight (HighlightType inType);

	HighlightType getHighlight ();
}
