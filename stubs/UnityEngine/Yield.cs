// Stand-in for Unity's yield instructions: what a coroutine waits for.
using System.Collections;

namespace UnityEngine
{
	public class YieldInstruction { }

	/// <summary>Resumes the coroutine once that many seconds of scaled time have passed.</summary>
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	/// <summary>A running coroutine; a coroutine that yields it resumes when it ends.</summary>
	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour owner;
		internal readonly IEnumerator routine;
		internal readonly string name;
		internal object wait;	// what it yielded last
		internal int frame;		// the frame it yielded in
		internal float until;	// for WaitForSeconds
		internal bool done;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine, string name)
		{
			this.owner = owner;
			this.routine = routine;
			this.name = name;
		}
	}

	/// <summary>A level loading in the background: progress rises over a few frames, then the level loads.</summary>
	public class AsyncOperation : YieldInstruction
	{
		internal int level, frames;
		internal float progressValue;
		internal bool isDoneValue;

		internal AsyncOperation() { }

		public bool isDone { get { return isDoneValue; } }

		public float progress { get { return progressValue; } }
	}
}
