// Stand-in for the Burstly ads SDK, its delays: the hidden object, kept across scenes, that gives the SDK's answers after their delays in real time.
using UnityEngine;
using System;
using System.Collections.Generic;

public class BurstlyAdsTimer : MonoBehaviour
{
	private static BurstlyAdsTimer instance;

	private readonly List<float> dueTimes = new List<float>();
	private readonly List<Action> answers = new List<Action>();

	public static void After(float seconds, Action answer)
	{
		if (!instance)
		{
			GameObject go = new GameObject("BurstlyAdsTimer");
			DontDestroyOnLoad(go);
			instance = go.AddComponent<BurstlyAdsTimer>();
		}

		instance.dueTimes.Add(Time.realtimeSinceStartup + seconds);
		instance.answers.Add(answer);
	}

	void Update()
	{
		float now = Time.realtimeSinceStartup;
		for (int i = 0; i < dueTimes.Count; i++)
		{
			if (dueTimes[i] <= now)
			{
				Action answer = answers[i];
				dueTimes.RemoveAt(i);
				answers.RemoveAt(i);
				i--;
				answer();
			}
		}
	}
}
