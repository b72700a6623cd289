/*
 * Shakes the mini-game camera box when Activate runs or U is pressed. A coroutine offsets the box
 * each frame by a random point in a sphere, scaled by maxIntensity and by shakeCurve at the
 * elapsed fraction of duration. It stops once duration is reached or Deactivate is called.
 */
using System.Collections;
using UnityEngine;

public class CameraShaker : MonoBehaviour
{
	public float duration;
	public float maxIntensity;

	public AnimationCurve shakeCurve = AnimationCurve.Linear(0, 1f, 1f, 0f);

	float startTime;
	bool isActive;
	
	void Update()
	{
		if(Input.GetKeyDown(KeyCode.U))
		{
			Activate();
		}
	}

	public void Activate()
	{
		isActive = true;
		StartCoroutine(Shake());
	}

	public void Deactivate()
	{
		isActive = false;
	}

    IEnumerator Shake()
	{
        startTime = MiniGameRealTime.instance.time;
        float accumulatedTime;

		while (isActive)
		{
			yield return null;
            accumulatedTime = (MiniGameRealTime.instance.time - startTime);
			DisposableSingleton<Director>.instance.miniGameCameraBox.localPosition = Random.insideUnitSphere*maxIntensity*shakeCurve.Evaluate(accumulatedTime/duration);
            if (accumulatedTime >= duration)
			{
				Deactivate();
			}
		}
	}
}
