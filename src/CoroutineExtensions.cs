using System;
using System.Collections;
using UnityEngine;

namespace MonoBehExtensions
{
	public static class CoroutineExtensions
	{
		/// <summary>
		/// Starts the routine by its method name, so StopCoroutine(name) can stop it.
		/// </summary>
		public static Coroutine StartCoroutine(this MonoBehaviour mb, Func<IEnumerator> routine)
		{
			return mb.StartCoroutine(routine.Method.Name);
		}
	}
}
