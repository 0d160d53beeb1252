/*
 * Shows its game object only when the input mode matches: gamepad objects when the controller is
 * enabled, all others when it is off. The check runs at Start and on every settings input change.
 */
using UnityEngine;

public class InputActiveFilter : MonoBehaviour 
{	
	// Membervariables --------------
	public bool activeOnGamepadInput;


	// Funktionen -------------------

	/// <summary>
	/// Use this for initialization.
	/// </summary>
	private void Start()
	{
		Manager.settings.eInputChange -= setActive;
		Manager.settings.eInputChange += setActive;
		setActive(Manager.settings);
	}
	
	private void setActive(Settings settings){
		if(activeOnGamepadInput){
			gameObject.SetActive(settings.controllerEnabled);
		} else{
			gameObject.SetActive(!settings.controllerEnabled);	
		}
	}
}
