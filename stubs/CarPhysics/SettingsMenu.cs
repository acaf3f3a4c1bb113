// Stand-in for the car physics package's in-game settings menu: shown and hidden for the player's car.
using UnityEngine;

public class SettingsMenu : MonoBehaviour
{
	private GameObject car;

	void Start()
	{
		// Hidden until it is first asked to show for a car
		if (!car)
			gameObject.SetActive(false);
	}

	public void InitWithCar(GameObject car)
	{
		this.car = car;
	}

	public void ToggleAction()
	{
		bool show = !gameObject.activeSelf;
		gameObject.SetActive(show);

		if (show)
			print("[Settings] shown for " + (car ? car.name : "no car"));
		else
			print("[Settings] hidden");
	}
}
