using System;

// A speech bubble's text.
[Serializable]
public class Bubble
{
	public string text = string.Empty;
}
