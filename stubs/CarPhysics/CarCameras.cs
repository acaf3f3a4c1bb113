// Stand-in for the car physics package's car camera: follows its target from behind and above.
using UnityEngine;

public class CarCameras : MonoBehaviour
{
	public Transform target;

	public float distance = 6f;		// behind the target
	public float height = 2.5f;		// above the target

	void LateUpdate()
	{
		if (!target)
			return;

		transform.position = target.position - target.forward * distance + Vector3.up * height;
		transform.LookAt(target.position + Vector3.up, Vector3.up);
	}
}
