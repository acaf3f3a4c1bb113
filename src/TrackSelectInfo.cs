/*
 * Per-track inspector data that TrackSelectPane reads for display and race setup.
 */
using UnityEngine;

public class TrackSelectInfo : MonoBehaviour
{
    public string displayName;
    public TrackInfo.Track track;
    public bool isReverse;
    public Material overviewMat;
	public int additionalParam;
}
