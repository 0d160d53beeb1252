/*
 * While a Player-tagged collider whose layer is not in layerMask is inside the trigger, the player
 * camera uses targetOffset and targetAngle. On exit, the values saved at entry are restored.
 */
using UnityEngine;

public class CameraOffsetModifier : MonoBehaviour
{
	public Vector3 targetOffset = Vector3.zero;
	public float targetAngle = 0;
	public LayerMask layerMask;
	private Vector3 cacheOffset = Vector3.zero;
	private float cacheAngle = 0;
	
	public void OnTriggerEnter (Collider other)
	{
		// A set bit excludes that layer: layer 8 with mask bit 8 set gives a nonzero result, so
		// the collider is ignored.
		if ((layerMask.value & (1 << other.gameObject.layer)) == 0 && other.tag == "Player") {
			cacheOffset = Manager.ctrlPlayerCam.offset;
			cacheAngle = Manager.ctrlPlayerCam.angle;
			Manager.ctrlPlayerCam.offset = targetOffset;
			Manager.ctrlPlayerCam.angle = targetAngle;
		}
	}
	
	public void OnTriggerExit (Collider other)
	{
		if ((layerMask.value & (1 << other.gameObject.layer)) == 0 && other.tag == "Player") {
			Manager.ctrlPlayerCam.offset = cacheOffset;
			Manager.ctrlPlayerCam.angle = cacheAngle;
		}
	}
}
