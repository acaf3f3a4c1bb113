// Stand-in for the car physics package's car dynamics: puts the car back on the road, standing still.
using UnityEngine;

public class CarDynamics : MonoBehaviour
{
	public void ResetCarPosition(Vector3 position, Vector3 eulerAngles)
	{
		transform.position = position;
		transform.eulerAngles = eulerAngles;

		Drivetrain drivetrain = GetComponent<Drivetrain>();
		if (drivetrain)
			drivetrain.speed = 0f;
	}
}
