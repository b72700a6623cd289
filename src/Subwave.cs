/*
 * Spawns one subwave's enemies over time. Spawn runs the coroutine on MissionController's
 * GameObject, since this is a plain class. The coroutine waits the subwave delay and then creates
 * each chunk's enemies one at a time, with spawnDelay between them. It raises onSubwaveFinished at
 * the end. Arena events give enemies a random spawn point and no path, while other missions follow
 * the named map path.
 */
using System.Collections;
using UnityEngine;

public class Subwave
{
	public SubwaveDM subwaveDM;
	public float startTime;
	/// <summary>
	/// Subtracted from the start delay: delay 10 with initReducedBy 4 waits 6 seconds.
	/// </summary>
	public float initReducedBy;

	public Wave wave;

	/// <summary>
	/// Set by CancelSpawn and checked after the start delay and before each enemy. A subwave
	/// cancelled before its last enemy is created ends without raising onSubwaveFinished.
	/// </summary>
	private bool mustBeCanceled;

	public Subwave(SubwaveDM _subwaveDM, Wave _wave)
	{
		subwaveDM = _subwaveDM;
		wave = _wave;

	}

	public delegate void SubwaveFinishedHandler(Subwave subwave);
	public event SubwaveFinishedHandler onSubwaveFinished;

	public void Spawn()
	{
		MissionController.instance.StartCoroutine(SpawnCoroutine());
	}

	public void CancelSpawn()
	{
		mustBeCanceled = true;
	}

	private IEnumerator SpawnCoroutine()
    {
		UniSplineComponent path;

		if (MiniGameManager.instance.IsPlayingEventOfType(SWTDEventType.ARENA))
		{
			path = null;
		}
		else 
		{
			if(!MissionController.instance.map.paths.ContainsKey(subwaveDM.pathName))
			{
				Log.Error("Subwave: missing path id: "+ subwaveDM.pathName + " found on subwave id: " + subwaveDM.id );
				// A missing path ends the coroutine before the delay, so the subwave never reports
				// finishing.
				yield break;
			}

			path = MissionController.instance.map.paths[subwaveDM.pathName];
			
		}		

        yield return MissionController.instance.StartCoroutine(MiniGameRealTime.instance.Wait(subwaveDM.delay - initReducedBy));

		if (mustBeCanceled)
		{
			yield break;
		}

		EnemyGroupDM enemyGroupDM = MiniGameManager.instance.model.missionDefinition.enemyGroupsDM[subwaveDM.enemyGroupId];

		int baseEnemyLevel = MiniGameManager.instance.MissionLevel;
		foreach (EnemyChunkDM enemyChunk in enemyGroupDM.enemyChunks)
		{
			if (MissionController.instance.missionFinished == true)
			{
				yield break;
			}

			if (mustBeCanceled)
			{
				yield break;
			}

            for (int i = 0; i < enemyChunk.enemyAmount; i++)
            {
				if (MissionController.instance.missionFinished == true)
				{
					yield break;
				}

				if (mustBeCanceled)
				{
					yield break;
				}

				EnemyDM enemyDM = ClientDataModel.current.enemiesDM[enemyChunk.enemyId];

				EntityFactory.CreateEnemyParams enemyParams = new EntityFactory.CreateEnemyParams();
				enemyParams.enemyDM = enemyDM;
				// Enemy level is the mission level plus the chunk's delta: level 5 with delta -1
				// gives 4.
				enemyParams.level = baseEnemyLevel + enemyChunk.deltaEnemyLevel;
				enemyParams.path = path;
				// True for the first enemy of every chunk, not only the first chunk.
				enemyParams.isFirstOfSubwave = (i == 0);
				enemyParams.retreatTimer = enemyChunk.retreatTimer;
				enemyParams.missionWaveId = wave.waveDM.id;
				enemyParams.missionSubWaveId = subwaveDM.id;

				if (MiniGameManager.instance.IsPlayingEventOfType(SWTDEventType.ARENA))
				{
                    SpawnEnemyObject randomPosition = MissionController.instance.map.enemySpawnPoints.GetRandomElement();
					enemyParams.position2D = VectorUtils.GetPosition2D(randomPosition.gameObject.transform.position);
				}

				EntityFactory.instance.CreateEnemy(enemyParams, enemy => { });

				// The wait also follows the last enemy, so the finish event comes spawnDelay after
				// the final spawn.
				yield return MissionController.instance.StartCoroutine(MiniGameRealTime.instance.Wait(subwaveDM.spawnDelay));
			}
		}

		if(onSubwaveFinished != null )
        {
			onSubwaveFinished.Invoke(this);
		}

    }
}
