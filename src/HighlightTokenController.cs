/*
 * Fades token sprites' alpha in or out each tick, registers as a player controller and empties its
 * queues on game reset. fadeIn and fadeOut move a sprite between two lists, so it is never in
 * both. ticked changes alpha by fadeSpeed per second until it reaches 0 or 1.
 */
using UnityEngine;
using System.Collections.Generic;

public class HighlightTokenController : CtrlBase {
	private static HighlightTokenController myInstance = null;
	public tk2dSprite sprite;
	
	public float fadeSpeed = 1f;
	
	private List<tk2dSprite> fadeOutTokkens = new List<tk2dSprite>();
	private List<tk2dSprite> fadeInTokkens = new List<tk2dSprite>();
	
	public void Awake(){
		myInstance = this;
	}
	
	public static HighlightTokenController getInstance(){
		return myInstance;
	}
	
	public void Start(){
		Manager.playerControllers.Add(this);
		// Unsubscribing first keeps a repeated Start from adding the handler twice.
		Manager.eResetGame -= resetAll;
		Manager.eResetGame += resetAll;
	}
	
	public tk2dSprite getSpriteTemplate(){
		return sprite;
	}
	
	public void fadeIn(tk2dSprite inSprite){
		if(!fadeInTokkens.Contains(inSprite)){
			fadeOutTokkens.Remove(inSprite);
			fadeInTokkens.Add(inSprite);
		}
	}
	
	public void fadeOut(tk2dSprite inSprite){
		if(!fadeOutTokkens.Contains(inSprite)){
			fadeOutTokkens.Add(inSprite);
			fadeInTokkens.Remove(inSprite);
		}
	}
	
	public override void ticked(){
		// The backward loop lets RemoveAt drop finished sprites without skipping any. Alpha can
		// pass the limit by one step: 0.01 minus 1 times 0.02 gives -0.01, and the sprite is
		// removed on the next tick.
		for(int a = fadeOutTokkens.Count - 1;a >= 0;a--){
			Color c = fadeOutTokkens[a].color;
			if(c.a > 0){
				fadeOutTokkens[a].color = new Color(c.r,c.g,c.b,c.a - fadeSpeed*Time.deltaTime);
			} else{
				fadeOutTokkens.RemoveAt(a);
			}
		}
		
		for(int a = fadeInTokkens.Count - 1;a >= 0;a--){
			Color c = fadeInTokkens[a].color;
			if(c.a < 1){
				fadeInTokkens[a].color = new Color(c.r,c.g,c.b,c.a + fadeSpeed*Time.deltaTime);
			} else{
				fadeInTokkens.RemoveAt(a);
			}
		}
	}
	
	private void resetAll(){
		// Only the queues are dropped; sprites keep whatever alpha they had.
		fadeOutTokkens = new List<tk2dSprite>();
		fadeInTokkens = new List<tk2dSprite>();
	}
}
