/// <summary>
/// Identifies a race track with its direction, day or night setting, lap override and an extra
/// integer. It converts between the `Track` enum and scene level names, and unknown names or enum
/// values fall back to Monza. It also builds a recordings folder name from the enum name plus "Rev"
/// or "Nor", and a leaderboard name that depends on direction.
/// </summary>
public class TrackInfo
{
    public Track track;

    public bool reversed;

    public bool isDay;
    
    /// <summary>
    /// Starts at -1 unless set.
    /// </summary>
    public int lapOverride = -1;
    
    public int additionalParam;

    public TrackInfo(Track track, bool reversed = false, bool isDay = false)
    {
        this.track = track;
        this.reversed = reversed;
        this.isDay = isDay;
    }

    public TrackInfo(string trackName, bool reversed = false, bool isDay = false)
    {
        track = LevelNameToTrack(trackName);
        this.reversed = reversed;
        this.isDay = isDay;
    }

    public string GetTrackLevelName()
    {
        // These names match the strings `LevelNameToTrack` accepts, so the two conversions
        // round-trip.
        switch (track)
        {
            case (Track.Monza):
                return "Monza Track";
            case (Track.Canyon):
                return "Canyon Track";
            case (Track.Country):
                return "Country Track";
            case (Track.Desert):
                return "Desert";
            case (Track.Test):
                return "Test Track";
            // Reached only by integers cast to `Track` outside the five named values.
            default:
                return "Monza Track";
        }
    }
    
    public enum Track
    {
        Monza,
        Canyon,
        Country,
        Desert,
        Test
    }

    public Track LevelNameToTrack(string trackName)
    {
        switch (trackName)
        {
            case ("Monza Track"):
                return Track.Monza;
            case ("Canyon Track"):
                return Track.Canyon;
            case ("Country Track"):
                return Track.Country;
            case ("Desert"):
                return Track.Desert;
            case ("Test Track"):
                return Track.Test;
            // Any unrecognised name, such as a misspelling, becomes Monza without an error.
            default:
                return Track.Monza;
        }
    }
    
    public string GetRecordingsFolderName()
    {
        // E.g. Canyon reversed gives "CanyonRev", and Monza forward gives "MonzaNor".
        return track.ToString() + (reversed ? "Rev" : "Nor");
    }

    public string ToLeaderboardName()
    {
        // Desert and Test fall through and return an empty string.
        string res = string.Empty;
        switch (track)
        {
            case (TrackInfo.Track.Monza):
                res = reversed ? "aznom" : "monza";
                break;
            case (TrackInfo.Track.Canyon):
                res = reversed ? "ravine" : "canyon";
                break;
            case (TrackInfo.Track.Country):
                res = reversed ? "highway" : "country";
                break;
        }

        return res;
    }
}
