/*
 * Holds the GUI camera's view state (game, panel or menu), the transition cutscenes and the
 * callback for a pending state change, and registers itself on Manager at Awake. changeState only
 * records the new state and callback, or runs the callback at once when the state is already
 * current. reset puts back the orthographic size, rotation and position captured in Awake.
 */
using UnityEngine;

public class GUICamera : MonoBehaviour {
	public enum GUICamState {Gameview=0,Panelview=1,Menuview=2}
	public GUICamState previousState = GUICamState.Menuview;
	public GUICamState state = GUICamState.Menuview;
	
	public Cutscene transitionBookToGame;
	public Cutscene transitionGameToBook;
	
	public Cutscene transitionGameToPanel;
	public Cutscene transitionPanelToGame;
	
	public Cutscene transitionBookToPanel;
	public Cutscene transitionPanelToBook;
	
	public Cutscene activeTransition;
	public CutsceneCallback stateChangeCallback;
	
	public Transform transitionGameTarget;
	public Transform transitionGameTargetPos_169;
	public Transform transitionGameTargetPos_43;
	
	
	private Vector3 pos = Vector3.zero;
	private Quaternion rot = Quaternion.identity;
	private float size = 1;
	
	public void Awake(){
		Manager.guiCamera = this; 
		// Captured once, so reset can restore the starting zoom and pose.
		size = camera.orthographicSize;
		rot = transform.rotation;
		pos = transform.position;
	}
	public void changeState(GUICamState newState){
		changeState(newState,null);
	}
	
	public void changeState(GUICamState newState, CutsceneCallback changeCallback){
		if(newState != state){
			// The callback is stored rather than run, and a second change before it is used
			// replaces it.
			stateChangeCallback = changeCallback;
			state = newState;
		} else{
			// The requested state is already current, so the callback runs immediately instead of
			// being stored.
			if(changeCallback != null){
				changeCallback();
			}
		}
	}
	
	public void setTransitionGameTarget169(){
		// Only the position of the _169 marker is copied; transitionGameTarget keeps its rotation.
		transitionGameTarget.position = transitionGameTargetPos_169.position;
	}
	
	public void setTransitionGameTarget43(){
		transitionGameTarget.position = transitionGameTargetPos_43.position;
	}
	
	public void reset(){
		camera.orthographicSize = size;
		transform.rotation = rot;
		transform.position = pos;
	}
	
	public bool isTransitioning(){
		// True while any cutscene is assigned to activeTransition, whatever state is set.
		return activeTransition != null;
	}
}
