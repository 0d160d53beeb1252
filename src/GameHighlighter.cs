/*
 * Places a token sprite on a game object and maps each HighlightType to a token fade plus outline
 * on or off. The fading and outlining are handed to the HighlightTokenController and
 * OutlineController singletons. The token is parented to an optional override transform, otherwise
 * to the object itself. With a null object, init sets nothing and every field stays null.
 */
using UnityEngine;

public class GameHighlighter : IHighlighter {
	private HighlightType type;
	private HighlightTokenController tokenController;
	private tk2dSprite token;
	private GameObject gO;
	private OutlineController outlineController;
	
	public GameHighlighter(GameObject inGO){
		init(inGO,inGO.transform);
	}
	
	public GameHighlighter(GameObject inGO, Transform overrideTransform){
		if(overrideTransform != null){
			init(inGO, overrideTransform);
		} else {
			init(inGO, inGO.transform);
		}
	}
	
	
	private void init(GameObject inGO, Transform tokenTransform){
		if(inGO != null){
			// Both singletons must have run Awake before a highlighter is built, because they are
			// fetched here.
			tokenController = HighlightTokenController.getInstance();
			token = MonoBehaviour.Instantiate(tokenController.sprite,tokenTransform.position, Quaternion.identity) as tk2dSprite;
			token.transform.parent = tokenTransform;
			// The token is raised 0.3 units only when parented to the object itself; an override
			// transform gets it at its exact position.
			token.transform.position = tokenTransform.position + (inGO.transform.Equals(tokenTransform) ? Vector3.up*0.3f : Vector3.zero);
			outlineController = OutlineController.getInstance();
			gO = inGO;
		}
	}
	
	public void setHighlight(HighlightType inType){
		type = inType;
		switch(type){
		case HighlightType.NONE:
			tokenController.fadeOut(token);
			outlineController.stopOutline(gO);
			break;
		case HighlightType.NORMAL:
			// NORMAL and HOTSPOTED behave the same: the token shows only when hotspots are enabled
			// in settings, and any outline is removed.
			if(Manager.settings.hotspotsEnabled){
				tokenController.fadeIn(token);
			} else {
				tokenController.fadeOut(token);
			}
			outlineController.stopOutline(gO);
			break;
		case HighlightType.SELECTED:
			tokenController.fadeIn(token);
			outlineController.startOutline(gO);
			break;
		case HighlightType.SELECTEDOUTOFRANGE:
			// The outline stays but the token hides, unlike SELECTED, which shows both.
			tokenController.fadeOut(token);
			outlineController.startOutline(gO);
			break;
		case HighlightType.HOTSPOTED:
			if(Manager.settings.hotspotsEnabled){
				tokenController.fadeIn(token);
			} else {
				tokenController.fadeOut(token);
			}
			outlineController.stopOutline(gO);
			break;
		}
	}
	
	public HighlightType getHighlight(){
		return type;
	}
	
	
	
	
}
