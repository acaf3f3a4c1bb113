/*
 * Describes one race: slot 0 of `carInfos` is the player and later slots are opponents, together
 * with an optional track. The count-based constructors size the array as opponents plus one, set
 * the player's car and call `RandomizeOpponents`. That method places a Tsunami or random car and
 * up-to-mid-tier cars into shuffled opponent slots, then names everyone. `EqualizeOpponents`
 * instead gives every opponent the player's model with rising skins. The constructors that take
 * ready car arrays leave opponents and names unchanged.
 */
using System.Linq;
using UnityEngine;

public class RaceData
{
	public bool single;
	public CarInfo[] carInfos;
	public TrackInfo trackInfo;
	
	public RaceData(CarInfo[] carInfos)
	{
		this.carInfos = carInfos;
	}
	
	public RaceData(CarInfo carInfo)
	{
		carInfos = new CarInfo[1] { carInfo };
	}
	
	/// <summary>
	/// The default is three opponents, with the player in a Vice on skin 2.
	/// </summary>
	public RaceData() : this(3) {}
	
	public RaceData(int opponentCount)
	{
		carInfos = new CarInfo[opponentCount + 1];
		carInfos[0] = new CarInfo(CarModel.Vice, 2);
		
		RandomizeOpponents();
	}
	
	public RaceData(CarInfo carInfo, int opponentCount)
	{
		carInfos = new CarInfo[opponentCount + 1];
		carInfos[0] = carInfo;
		
		RandomizeOpponents();
	}
	
	public RaceData(TrackInfo trackInfo) : this()
	{
		this.trackInfo = trackInfo;
	}
	
	public RaceData(int opponentCount, TrackInfo trackInfo) : this(opponentCount)
	{
		this.trackInfo = trackInfo;
	}

	private void FillOpponentsWithCar(CarModel car)
	{
		for (int i = 1; i < carInfos.Length; i++) 
		{
			// Opponent i gets skin i, which `CarInfo` clamps to 3, e.g. three opponents get skins
			// 1, 2 and 3.
			carInfos[i] = new CarInfo(car, i);
		}
	}
	
	private void FillOpponentsRandomly()
	{
		var playerCar = carInfos[0].model;
		// Holds the opponent slot numbers 1 to n-1, e.g. [1,2,3] for four cars, shuffled so the
		// car kinds land in random slots.
		var indexes = GetPlaceArray(carInfos.Length - 1);
		indexes.Shuffle();
		if (carInfos.Length > 1)
		{
			// The first shuffled slot gets a Tsunami when the player drives one, and otherwise any
			// of the six models.
			if (playerCar == CarModel.Tsunami)
			{
				carInfos[indexes[0]] = new CarInfo(CarModel.Tsunami);
			}
			else
			{
				carInfos[indexes[0]] = new CarInfo();
			}
		}
		
		if (carInfos.Length > 2)
		{
			// Against an R18 player, the second slot may be any model; otherwise it is limited to
			// up-to-mid-tier cars.
			if (playerCar == CarModel.R18)
			{
				carInfos[indexes[1]] = new CarInfo();
			}
			else
			{
				carInfos[indexes[1]] = CarInfo.GetRandomUpToMidTier();
			}
		}
		
		if (carInfos.Length > 3)
		{
			// Only the first three shuffled opponent slots are filled here.
			carInfos[indexes[2]] = CarInfo.GetRandomUpToMidTier();
		}
	}
	
	private int[] GetPlaceArray(int length)
	{
		var indexes = new int[length];
		for (int i = 0; i < length; i++) 
		{
			indexes[i] = i + 1;
		}
		
		return indexes;
	}
	
	private void GenerateNames()
	{
		// The player's slot shows the saved profile name, and every opponent gets a random name.
		carInfos[0].name = PlayerData.name;
		for (int i = 1; i < carInfos.Length; i++) 
		{
			carInfos[i].name = NameManager.GetRandomName();
		}
	}
	
	public void EqualizeOpponents()
	{
		FillOpponentsWithCar(carInfos[0].model);
		GenerateNames();
	}
	
	public void RandomizeOpponents()
	{
		FillOpponentsRandomly();
		GenerateNames();
	}
}
