/*
 * Exposes the last-awakened instance statically and maps a font ID to tk2dFontData, loaded from a
 * prefab in Resources.
 */
using UnityEngine;

public class FontManager : MonoBehaviour {
	private static FontManager _myInstance = null;
	public ObdaLorFont[] obdalorFonts;
	public void Awake(){
		_myInstance = this;
	}
	
	public static FontManager getInstance(){
		return _myInstance;
	}
	
	public tk2dFontData getFont(string inFontID){
		for(int a = 0;a<obdalorFonts.Length;a++){
			if(obdalorFonts[a].fontID.Equals(inFontID)){
				return (Resources.Load(obdalorFonts[a].fontDataFileName) as GameObject).GetComponent<tk2dFontData>();
			}
		}
		// No ID matched, so the first entry is the fallback; obdalorFonts needs at least one
		// element.
		return (Resources.Load(obdalorFonts[0].fontDataFileName) as GameObject).GetComponent<tk2dFontData>();
	}
}
