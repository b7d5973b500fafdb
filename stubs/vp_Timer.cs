// A small working replacement for the outside vp_Timer class: each call gets a "Timer" object.
using System;
using UnityEngine;

public class vp_Timer : MonoBehaviour
{
	private float due;
	private Action callback;

	public static void In(float delay, Action callback)
	{
		vp_Timer timer = new GameObject("Timer").AddComponent<vp_Timer>();
		timer.due = Time.time + delay;
		timer.callback = callback;
	}

	void Update()
	{
		if(Time.time >= due) {
			callback?.Invoke();
			callback = null;
		}
	}
}
