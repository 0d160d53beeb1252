using UnityEngine;

// Keeps the player camera at the player's position plus offset, pitched by angle (degrees).
public class CtrlPlayerCam : CtrlBase
{
	public Vector3 offset = new Vector3 (0, 1, -10);
	public float angle = 0;

	public void Awake ()
	{
		Manager.ctrlPlayerCam = this;
	}

	public void Start ()
	{
		Manager.playerControllers.Add (this);
	}

	public override void ticked ()
	{
		transform.position = Manager.player.transform.position + offset;
		transform.rotation = Quaternion.Euler (angle, 0, 0);
	}
}
