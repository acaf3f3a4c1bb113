using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Drives an opponent along a built-in recording: the car is placed at the race clock between the
/// two snapshots around it.
/// </summary>
public class RecordingPlayer : MonoBehaviour
{
	private Transform tf;

	private Recorder.Snapshot[] snapshots;

	// Added to the race clock to get the recording's time.
	private float startTime;

	// The last snapshot at or before the recording's time.
	private int current;

	/// <summary>
	/// Called once a race before its cars spawn. The players share no state, so there is nothing
	/// to clear.
	/// </summary>
	public static void Reset()
	{
	}

	public void PlayFromBuiltin(float startTime)
	{
		tf = transform;
		this.startTime = startTime;
		current = 0;

		string text = RecordingManager.instance.GetRandomForCurrentTrack(GetComponent<Car>().type);

		List<Recorder.Snapshot> list = new List<Recorder.Snapshot>();
		foreach (string line in text.Split('\n'))
		{
			string trimmed = line.Trim();
			if (trimmed.Length > 0)
			{
				list.Add(new Recorder.Snapshot(trimmed));
			}
		}
		snapshots = list.ToArray();

		// Without a recording for this track the car stays where it stands.
		enabled = snapshots.Length > 0;
	}

	public void StopAfterDelay()
	{
		this.Invoke(StopPlaying, 2f);
	}

	private void StopPlaying()
	{
		enabled = false;
	}

	// After Update, so the clock has already moved this frame.
	void LateUpdate()
	{
		float time = Timer.time + startTime;

		while (current + 1 < snapshots.Length && snapshots[current + 1].time <= time)
		{
			current++;
		}

		Recorder.Snapshot from = snapshots[current];

		// Holds the first pose until the clock reaches it, and the last pose after the end.
		if (current + 1 >= snapshots.Length || time <= from.time)
		{
			tf.position = from.position;
			tf.rotation = Quaternion.Euler(from.rotation);
			return;
		}

		Recorder.Snapshot to = snapshots[current + 1];
		float t = (time - from.time) / (to.time - from.time);
		tf.position = Vector3.Lerp(from.position, to.position, t);
		tf.rotation = Quaternion.Slerp(Quaternion.Euler(from.rotation), Quaternion.Euler(to.rotation), t);
	}
}
