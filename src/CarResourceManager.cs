using UnityEngine;

/// <summary>
/// Spawns the race's cars from their prefabs under Resources/Cars/, one per CarModel.
/// </summary>
public class CarResourceManager : MonoBehaviour
{
	public static CarResourceManager Create(Transform parent)
	{
		return CreationHelper.SpawnScriptInstance<CarResourceManager>(parent);
	}

	public Car SpawnCar(int id, CarInfo info, bool isPlayer)
	{
		Car car = CreationHelper.Spawn<Car>(Resources.Load("Cars/" + info.model), Vector3.zero);
		car.id = id;
		car.playerName = info.name;
		car.body.material.mainTexture = car.skins[info.skin];

		// No driver input yet: GameController.StartRace enables the player's controller. An opponent
		// is moved only by its RecordingPlayer.
		car.GetComponent<CarController>().enabled = false;
		if (!isPlayer)
		{
			car.rigidbody.isKinematic = true;
		}

		return car;
	}
}
