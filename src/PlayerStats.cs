/*
 * Keeps play statistics in SecurePrefs as three ';'-separated parts. The first part is six
 * per-track race counts joined by '.'. The second is per-car rows of per-skin counts, each joined
 * by '.' with rows separated by ','. The third is the top speed. `Load` parses this string, and
 * any empty or broken data goes to `Reset`, which builds zeroed 6-track and 6-car-by-4-skin tables
 * and saves them. The Add methods map a track or car to its slot, increment it, and then check
 * whether all slots are nonzero to report achievements. `SetNewMaxSpeed` reports speed
 * achievements by threshold. `Save` writes to SecurePrefs and does not call `PlayerPrefs.Save`
 * itself.
 */
using System.Linq;
using System;

public static class PlayerStats
{
    private const string prefsKey = "PlayerStats";
	
	private const int carNum = 6;
	
	private const int carColorNum = 4;
	
	private const int trackNum = 6;
	
	public static int[] timesRacedOnTracks;
	
	public static int[][] timesRacedWithCars;
	
	public static int maxSpeed;
	
	public static void Load()
	{
		try
		{
			var saveData = SecurePrefs.GetString(prefsKey);
            // An empty string throws, so `Reset` runs and the zeroed default is saved.
            if (saveData != string.Empty)
            {
				var data = saveData.Split(';');
				
				// Parsing tracks data
				timesRacedOnTracks = Helper.ParseStringToIntArray(data[0], '.');
                // A shorter saved list is padded with zeros to six, e.g. four entries gain two
                // zero slots; longer lists are kept as they are.
                if (timesRacedOnTracks.Length < trackNum)
                {
                    Array.Resize<int>(ref timesRacedOnTracks, trackNum);
                }
				
				var carStats = data[1].Split(',');
				// Row count and skin counts come from the saved string and are not padded the way
				// track counts are.
				timesRacedWithCars = new int[carStats.Length][];
				for (int i = 0; i < carStats.Length; i++)
				{
					timesRacedWithCars[i] = Helper.ParseStringToIntArray(carStats[i], '.');
				}
				
				// A missing or bad speed field also triggers `Reset`, which discards the track and
				// car counts already parsed.
				maxSpeed = int.Parse(data[2]);
            }
            else
            {
                throw new Exception("No data");
            }
		}
		catch (System.Exception)
		{
            Reset();
		}
	}
	
	public static void Save()
	{
		var sb = new System.Text.StringBuilder();
		sb.AppendCollection(timesRacedOnTracks, '.')
            .Append(';');
        foreach (var item in timesRacedWithCars)
        {
            sb.AppendCollection(item, '.')
                .Append(',');
        }
        // Drops the ',' left after the last car row so that `Load` splits the rows correctly.
        sb.RemoveLast();
        sb.Append(';')
            .Append(maxSpeed);
        
		SecurePrefs.SetString(prefsKey, sb.ToString());
	}
	
	private static void Reset()
	{
		timesRacedOnTracks = new int[trackNum];
		timesRacedWithCars = new int[carNum][];
		for (int i = 0; i < carNum; i++)
		{
			timesRacedWithCars[i] = new int[carColorNum];
		}
		
		// Saving here stores the default tables, so the next `Load` parses them instead of
		// resetting again.
		Save();
	}
	
	public static void AddTrackCompletion(TrackInfo.Track track, bool isReverse, float bestLapTime)
	{
		var num = 0;
		// Slots: Monza 0 or 2 reversed, Canyon 1 or 3, Country 4 or 5. Any other track counts
		// toward slot 0.
		switch (track)
		{
			case (TrackInfo.Track.Monza):
				num = isReverse ? 2 : 0;
				break;
			case (TrackInfo.Track.Canyon):
				num = isReverse ? 3 : 1;
				break;
			case (TrackInfo.Track.Country):
				num = isReverse ? 5 : 4;
				break;
		}
		
		timesRacedOnTracks[num]++;
		CheckForTrackAchiev();
	}

    private static void CheckForTrackAchiev()
    {
        bool allRaced = true;
        foreach (var item in timesRacedOnTracks)
        {
            // Every one of the six slots needs at least one race for the achievement.
            if (item == 0) allRaced = false;
        }

        if (allRaced)
        {
            GameServices.ReportAchiev(GameServices.AchievID.AllTracks);
        }
    }

	public static void AddCarCompletion(CarModel model, int skin)
	{
		var num = 0;
		// Maps each of the six models to its row; any other model value counts toward row 0.
		switch (model)
		{
			case CarModel.Blaze:
				num = 0;
				break;
			case CarModel.Bullet:
				num = 1;
				break;
			case CarModel.R18:
				num = 2;
				break;
			case CarModel.Sunstorm:
				num = 3;
				break;
			case CarModel.Tsunami:
				num = 4;
				break;
			case CarModel.Vice:
				num = 5;
				break;
		}
		
		// `skin` indexes the row's columns, 0 to 3 for rows built by `Reset`.
		timesRacedWithCars[num][skin]++;
        CheckForCarAchievs();
	}

    private static void CheckForCarAchievs()
    {
        bool all = true;
        bool allWithAllSkins = true;
        foreach (var car in timesRacedWithCars)
        {
            bool any = false;
            bool allSkins = true;
            foreach (var skin in car)
            {
                // A car counts as raced when any of its skins is nonzero, and as complete only
                // when all of them are nonzero.
                if (skin != 0) any = true;
                else allSkins = false;
            }

            if (!allSkins) allWithAllSkins = false;
            if (!any) all = false;
        }

        if (all)
        {
            GameServices.ReportAchiev(GameServices.AchievID.AllCars);
        }

        if (allWithAllSkins)
        {
            GameServices.ReportAchiev(GameServices.AchievID.AllCarsAllColors);
        }
    }

    public static void SetNewMaxSpeed(int speed)
    {
        // Assigned as given, even when it is below the previous value.
        maxSpeed = speed;

        // The thresholds are strict: 250 reports only `MaxSpeed1`, 280 reports both, and exactly
        // 240 reports neither.
        if (maxSpeed > 240)
        {
            GameServices.ReportAchiev(GameServices.AchievID.MaxSpeed1);
        }
        if (maxSpeed > 270)
        {
            GameServices.ReportAchiev(GameServices.AchievID.MaxSpeed2);
        }
    }
}
