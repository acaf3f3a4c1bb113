/*
 * Holds one TrackRecordings set per track and direction and hands out a random recording text for
 * a car model on the track named in Global.raceData. Init spawns the prefab under the persistent
 * anchor and stores it in the static instance, which must be set up before callers use it.
 */
using UnityEngine;

public class RecordingManager : MonoBehaviour
{
    public static RecordingManager instance;
    public TrackRecordings monzaNormalRecordings;
    public TrackRecordings monzaRevRecordings;
    public TrackRecordings canyonNormalRecordings;
    public TrackRecordings canyonRevRecordings;
    public TrackRecordings countryNormalRecordings;
    public TrackRecordings countryRevRecordings;

    public static void Init()
    {
        // Spawned from the prefab at "Recordings/RecordingManager", so the six TrackRecordings
        // fields get their values from that prefab.
        instance = CreationHelper.SpawnLocal<RecordingManager>("Recordings/RecordingManager", PersistentAnchor.Get(),
                                                               default(Vector3));
    }

    public string GetRandomForCurrentTrack(CarModel model)
    {
        TrackInfo tInfo = Global.raceData.trackInfo;

        TrackRecordings recs = null;

        switch (tInfo.track)
        {
            case TrackInfo.Track.Monza:
                recs = tInfo.reversed ? monzaRevRecordings : monzaNormalRecordings;
                break;
            case TrackInfo.Track.Canyon:
                recs = tInfo.reversed ? canyonRevRecordings : canyonNormalRecordings;
                break;
            case TrackInfo.Track.Country:
                recs = tInfo.reversed ? countryRevRecordings : countryNormalRecordings;
                break;
        }

        // A track not in the switch, or a field left unassigned, gives an empty string in place of
        // a recording.
        if (recs == null)
        {
            return string.Empty;
        }

        return recs.GetRandomForCar(model);
    }
}
