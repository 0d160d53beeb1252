/*
 * Registers with the manager on Start, then each ticked call turns the object to face the player
 * camera.
 */
using UnityEngine;

public class HighlightRotator : CtrlBase {

	public void Start(){
		Manager.effectControllers.Add(this);
	}
	
	public override void ticked(){
		transform.rotation = Quaternion.LookRotation(Manager.ctrlPlayerCam.transform.position - transform.position,Vector3.up);
	}
}
