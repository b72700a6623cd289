using UnityEngine;
using Xunit;

public class EngineTests
{
	public EngineTests()
	{
		Engine.Reset();
	}

	[Fact]
	public void AutoDestroyEndsItsObjectAfterItsDelayAndTellsItsListeners()
	{
		GameObject go = new GameObject("Debris");
		AutoDestroy autoDestroy = go.AddComponent<AutoDestroy>();
		autoDestroy.timeForSelfDestructSeconds = 0.5f;
		bool told = false;
		autoDestroy.onDestroyEvent += () => told = true;

		Engine.RunFrames(20);
		Assert.True(go != null);

		Assert.True(Engine.RunUntil(() => go == null, 60));
		Assert.True(told);
		Assert.InRange(Time.time, 0.5f, 0.6f);
	}

	[Fact]
	public void AutoDisableTurnsItsObjectOffOnEachEnable()
	{
		GameObject go = new GameObject("Flash");
		go.SetActive(false);
		go.AddComponent<AutoDisable>().autoDisableTime = 0.25f;
		go.SetActive(true);

		Assert.True(Engine.RunUntil(() => !go.activeSelf, 20));
		go.SetActive(true);
		Engine.RunFrames(5);
		Assert.True(go.activeSelf);
		Assert.True(Engine.RunUntil(() => !go.activeSelf, 30));
		Assert.Empty(Engine.Exceptions);
	}
}
