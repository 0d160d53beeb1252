using UnityEngine;

// While Show Hotspot is held (keyboard or gamepad), hotspot mode is on and every enabled interaction
// object is a hotspot to show.
[RequireComponent(typeof(PlayerPerception))]
public class CtrlShowHotspot : CtrlBase
{
	private PlayerPerception perception;

	public void Start ()
	{
		Manager.playerControllers.Add (this);
		perception = GetComponent<PlayerPerception> ();
	}

	public override void ticked ()
	{
		perception.hotspot = cInput.GetKey ("Keyboard: Show Hotspot") || cInput.GetKey ("Gamepad: Show Hotspot");
		perception.highlightSpot.Clear ();
		if (perception.hotspot) {
			foreach (InteractionObject io in FindObjectsOfType<InteractionObject> ()) {
				if (io.isEnabled) {
					perception.highlightSpot.Add (io);
				}
			}
		}
	}
}
