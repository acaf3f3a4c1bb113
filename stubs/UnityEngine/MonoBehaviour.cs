// Stand-in for UnityEngine.MonoBehaviour: a script; its messages (Awake, Start, Update...) are found by name.
using System.Collections;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool awoken;	// Awake was called
		internal bool running;	// OnEnable was called, and OnDisable not since
		internal bool started;	// Start was called

		public void Invoke(string methodName, float time) { Runtime.AddInvoke(this, methodName, time, -1f); }

		public void InvokeRepeating(string methodName, float time, float repeatRate) { Runtime.AddInvoke(this, methodName, time, repeatRate); }

		public void CancelInvoke(string methodName) { Runtime.CancelInvokes(this, methodName); }

		/// <summary>
		/// Only the string overloads exist here; Unity also takes an IEnumerator directly.
		/// </summary>
		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }

		public Coroutine StartCoroutine(string methodName, object value)
		{
			var method = Runtime.FindMethod(GetType(), methodName, m => typeof(IEnumerator).IsAssignableFrom(m.ReturnType) && m.GetParameters().Length <= 1);
			var routine = method == null ? null : Runtime.Call(method, this, method.GetParameters().Length == 0 ? null : new[] { value }) as IEnumerator;
			if (routine == null)
			{
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			return Runtime.StartRoutine(this, routine, methodName);
		}

		public void StopCoroutine(string methodName) { Runtime.StopRoutines(co => ReferenceEquals(co.owner, this) && co.name == methodName); }

		public void StopAllCoroutines() { Runtime.StopRoutines(co => ReferenceEquals(co.owner, this)); }

		public static void print(object message) { Debug.Log(message); }
	}
}
