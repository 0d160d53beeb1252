using System;

/// <summary>
/// Serializable lets Unity store it inline in the object that holds it.
/// </summary>
[Serializable]
public class ObdaLorFont
{
	public string fontID = string.Empty;
	// the font data's path in the build's resources
	public string fontDataFileName = string.Empty;
}
