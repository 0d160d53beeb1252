using UnityEngine;

// Turns the head toward the target while one is set.
public class HeadLookController : MonoBehaviour
{
	public Transform head;
	public Transform targetTransform;

	public void LateUpdate ()
	{
		if (targetTransform != null) {
			Transform turned = head != null ? head : transform;
			turned.rotation = Quaternion.LookRotation (targetTransform.position - turned.position, Vector3.up);
		}
	}
}
