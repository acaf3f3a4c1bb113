/*
 * Shows the training races left, or deactivates itself when the count is zero or below.
 */
using UnityEngine;

public class TrainingRaceCountDisplay : MonoBehaviour
{
	private void Awake()
	{
		if (PlayerData.trainingRaces > 0)
		{
			GetComponent<TextMesh>().text = PlayerData.trainingRaces + " training\nrace left!";
		}
		else
		{
			gameObject.SetActive(false);
		}
	}
}
