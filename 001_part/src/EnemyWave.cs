/*
 * Spawns enemies in timed batches at random spawn points until it reaches its spawn cap or the
 * first player dies. startWave resets both counters and starts runWave, and isDone reports
 * completion. A wave is done only when all its enemies have spawned and deaths have caught up, so
 * it depends on GoalTracker counting deaths since the wave began.
 */
using System;
using System.Collections;
using UnityEngine;

public class EnemyWave : MonoBehaviour
{
	public int enemiesSpawned;

	public int maxSpawns = 20;

	public int minSpawnsPerInterval = 1;

	public int maxSpawnsPerInterval = 1;

	public float minInterval = 10f;

	public float maxInterval = 15f;

	public Transform[] tSpawnPositions;

	public GameObject[] spawnList;

	protected float timeLastSpawn;

	public EnemyWave()
	{
	}

	private void Awake()
	{
		this.enemiesSpawned = 0;
	}

	public bool isDone()
	{
		if (this.enemiesSpawned < this.maxSpawns)
		{
			return false;
		}
		// Deaths come from the global GoalTracker, so other NPC deaths in the scene also count
		// toward this.
		if (GoalTracker.instance.npcDeaths < this.enemiesSpawned)
		{
			return false;
		}
		return true;
	}

	private void OnDrawGizmos()
	{
		Gizmos.color = Color.yellow;
		// In the editor, spawn points show as yellow unit cubes.
		for (int i = 0; i < (int)this.tSpawnPositions.Length; i++)
		{
			Gizmos.DrawCube(this.tSpawnPositions[i].position, Vector3.one);
		}
	}

	private IEnumerator runWave()
	{
		bool done = false;
		while (!done)
		{
			if (this.enemiesSpawned >= this.maxSpawns)
			{
				done = true;
			}
			else if (EtGameMgr.getInstance().listAllPlayers[0].isDead())
			{
				done = true;
			}
			if (done)
			{
				yield break;
			}
			// Integer Range excludes its maximum, so one is added to reach maxSpawnsPerInterval; the
			// default of 1 and 1 gives 1.
			int count = UnityEngine.Random.Range(this.minSpawnsPerInterval, this.maxSpawnsPerInterval + 1);
			for (int i = 0; i < count; i++)
			{
				this.spawn();
				// There is a 0.5 second gap between spawns in a batch, and the next batch waits a
				// random interval after the last spawn.
				yield return new WaitForSeconds(0.5f);
			}
			// The count is added after the whole batch, so it can pass maxSpawns. Example: with 19
			// spawned and a batch of 3, it reaches 22.
			this.enemiesSpawned += count;
			yield return new WaitForSeconds(UnityEngine.Random.Range(this.minInterval, this.maxInterval));
		}
	}

	public void spawn()
	{
		GameObject gameObject = (GameObject)UnityEngine.Object.Instantiate(this.spawnList[UnityEngine.Random.Range(0, (int)this.spawnList.Length)]);
		gameObject.transform.position = this.tSpawnPositions[UnityEngine.Random.Range(0, (int)this.tSpawnPositions.Length)].position;
		GameActorNpc component = gameObject.GetComponent<GameActorNpc>();
		component.neverSleep = true;
		// Wave spawns never sleep and drop nothing.
		component.dropPercent = 0;
	}

	public void startWave()
	{
		this.enemiesSpawned = 0;
		GoalTracker.instance.npcDeaths = 0;
		base.StartCoroutine(this.runWave());
	}
}
