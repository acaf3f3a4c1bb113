// Stand-in for the car physics package's camera switcher: picks one of its child car cameras and gives it a target.
using UnityEngine;

public class CarCamerasController : MonoBehaviour
{
	public void SetCamera(int index, Transform target, bool deactivateOthers)
	{
		CarCameras[] cameras = GetComponentsInChildren<CarCameras>(true);
		if (index < 0 || index >= cameras.Length)
			return;

		for (int i = 0; i < cameras.Length; i++)
		{
			if (i == index)
			{
				cameras[i].target = target;
				cameras[i].gameObject.SetActive(true);
			}
			else if (deactivateOthers)
			{
				cameras[i].gameObject.SetActive(false);
			}
		}
	}
}
