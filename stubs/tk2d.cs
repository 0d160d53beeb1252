// Stand-in for the 2D Toolkit asset (tk2d): a plain stand-in with the two component types that the
// project uses. Nothing is drawn; a sprite only keeps its colour.
using UnityEngine;

public class tk2dSprite : MonoBehaviour
{
	public Color color = Color.white;
}

public class tk2dFontData : MonoBehaviour
{
}
