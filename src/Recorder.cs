/*
 * Records a car's pose as timed snapshots and writes them to a text file. Once enabled, LateUpdate
 * adds a snapshot whenever the rotation has turned by at least angleDiffForSnapshot degrees or the
 * height has moved by more than heightDiffForSnapshot since the last such snapshot.
 * SaveSnapshotsToFile writes each snapshot as one line into a per-track folder, numbering files
 * with a counter file per car type.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;
using System.Globalization;
using System.IO;

public class Recorder : MonoBehaviour {
	private Transform tf;

	/// <summary>
	/// One text line holds "x,y,z rx,ry,rz time", and the string constructor parses exactly the
	/// format AppendTo writes.
	/// </summary>
	[System.Serializable]
	public struct Snapshot {
		public Vector3 position;
		public Vector3 rotation;

		public float time;
		
		public Snapshot(Vector3 position, Vector3 rotation, float time) {
			this.position = position;
			this.rotation = rotation;
			
			this.time = time;
		}
		
		public Snapshot(string snapshotString) {
			// The invariant culture keeps the decimal point a '.' on every device locale.
			CultureInfo ci = CultureInfo.InvariantCulture;
			string[] tokens = snapshotString.Split(' ');
			
			string[] posTokens = tokens[0].Split(',');
			position = new Vector3(float.Parse(posTokens[0], ci), float.Parse(posTokens[1], ci), float.Parse(posTokens[2], ci));
			
			string[] rotTokens = tokens[1].Split(',');
			rotation = new Vector3(float.Parse(rotTokens[0], ci), float.Parse(rotTokens[1], ci), float.Parse(rotTokens[2], ci));
			
			time = float.Parse(tokens[2], ci);
		}

		public StringBuilder AppendTo(StringBuilder builder) {
			CultureInfo ci = CultureInfo.InvariantCulture;
			// Position uses two decimals, rotation one and time three, as in "1.50,0.00,-3.25
			// 0.0,90.0,0.0 12.345".
			builder.AppendFormat(ci, "{0:0.00},{1:0.00},{2:0.00} ", position.x, position.y, position.z);
			builder.AppendFormat(ci, "{0:0.0},{1:0.0},{2:0.0} ", rotation.x, rotation.y, rotation.z);
			builder.AppendFormat(ci, "{0:0.000}", time);
			
			builder.Append('\n');
			
			return builder;
		}
	}

	private List<Snapshot> snapshots = new List<Snapshot>(1000);
	private StringBuilder stringBuilder = new StringBuilder();

	[HideInInspector] public bool wasSaved = false;

	public bool recordOnAwake;
	public bool isRecording;
	
	private Quaternion lastSnapshotRotation;
	private float lastSnapshotHeight;
	public float angleDiffForSnapshot = 3f;
	public float heightDiffForSnapshot = 0.1f;

	void Awake() {
		tf = transform;
		// The component stays disabled, and LateUpdate does not run, until StartRecording.
		if (recordOnAwake) StartRecording();
		else enabled = false;
	}

	public void StartRecording() {
		// The first snapshot is taken at once, and the baselines are reset to the current pose.
		MakeSnapshot();

		lastSnapshotRotation = tf.rotation;
		lastSnapshotHeight = tf.position.y;
		enabled = true;
	}

	public void StopRecording() {
		enabled = false;
	}

	void LateUpdate() {
		Quaternion thisRotation = tf.rotation;
		// Rotation is checked first, and height is tested only when the turn is below the
		// threshold. Each baseline moves only when its own test triggers a snapshot.
		float angleDiff = Quaternion.Angle(lastSnapshotRotation, thisRotation);
		if (angleDiff >= angleDiffForSnapshot) {
			lastSnapshotRotation = thisRotation;
			
			MakeSnapshot();
		}
		else {
			float heightDiff = tf.position.y - lastSnapshotHeight;
			if (Mathf.Abs(heightDiff) > heightDiffForSnapshot) {
				lastSnapshotHeight = tf.position.y;
				MakeSnapshot();
			}
		}
		
	}

	void MakeSnapshot() {
		Snapshot snapshot = new Snapshot(tf.position, tf.eulerAngles, Timer.time);
		snapshots.Add(snapshot);
	}
	
	public List<Snapshot> GetSnapshots() {
		return snapshots;
	}

	public string SaveSnapshotsToFile() {
		// A recorder saves at most once, and an empty list returns an empty string.
		if(snapshots != null && snapshots.Count > 0 && !wasSaved) {
			wasSaved = true;
			
			// Two more snapshots of the current pose and time are appended before writing.
			MakeSnapshot();
			MakeSnapshot();
			
			StringBuilderExtensions.Clear(stringBuilder);

			foreach (Snapshot sn in snapshots) sn.AppendTo(stringBuilder);
			
			StringBuilderExtensions.RemoveLast(stringBuilder);	//remove last \n

			string dirName = Application.persistentDataPath + "/Races/" + Global.raceData.trackInfo.GetRecordingsFolderName() + "/";
			IOHelper.CreateDirIfDoesntExist(dirName);
			
			string prefix = GetComponent<Car>().type.ToString();
			
			string fileCounterPath = dirName + prefix + ".txt";
			// The counter file holds the last number used. If it contains 3, it becomes 4 and the
			// data goes to prefix4.txt. Without a counter file, the first recording is
			// prefix1.txt.
			int fileIndex = File.Exists(fileCounterPath) ? int.Parse(File.ReadAllText(fileCounterPath)) : 0;
			
			File.WriteAllText(fileCounterPath, (fileIndex + 1).ToString());
			
			string filename = prefix + (fileIndex + 1) + ".txt";
			File.WriteAllText(dirName + filename, stringBuilder.ToString());
			
			return filename;
		}
		else return string.Empty;
	}


	public static void ClearRacesForCurrentTrack() {
		// Every file in the folder is deleted, including the counter files, so numbering starts
		// again at 1.
		DirectoryInfo dir = new DirectoryInfo(Application.persistentDataPath + "/Races/" + Global.raceData.trackInfo.GetRecordingsFolderName() + "/");
		
		foreach (FileInfo fi in dir.GetFiles()) {
			fi.Delete();
		}
	}

}
