using UnityEngine;

// One savegame slot as the menu shows it.
public class SaveFile
{
	public bool used = false;
	public string time = string.Empty;
	public Texture2D image;
}
