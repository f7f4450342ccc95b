using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Cycles COUNTING, then SPAWNING, then WAITING through waves and loops back to the first wave
/// forever. Other scripts reach it through the static waveSpawner field.
/// </summary>
public class WaveSpawner : MonoBehaviour
{
    public static WaveSpawner waveSpawner;

    public enum SpawnState { SPAWNING, WAITING, COUNTING}

    [System.Serializable]
    public class Wave
    {
        public string name;
        public Transform enemy;
        public int count; 
        public float rate;
    }
    public Wave[] waves;
    private int nextWave = 0;

    public Transform[] spawnPoints;

    public float timeBetweenWaves = 5f;
    public float waveCountdown;

    private float searchCountdown = 1f;//매 프레임마다 검색하기엔 비용이 너무 많음

    private SpawnState state = SpawnState.COUNTING;

    void Start()
    {
        waveSpawner = this;

        // An empty list is only logged. Spawning with no points would throw later.
        if (spawnPoints.Length == 0)
        {
            Debug.LogError("No spawn points referenced");
        }

        waveCountdown = timeBetweenWaves;
    }

    
    void Update()
    {
        if (state == SpawnState.WAITING)
        {
            // The next countdown starts only once EnemyIsAlive reports that no enemies are left.
            if (!EnemyIsAlive())
            {
                WaveCompleted();
            }
            else
            {
                return;
            }
        }
        if (waveCountdown <= 0)
        {
            // This guard stops a second coroutine from starting each frame while one is still
            // spawning.
            if (state!= SpawnState.SPAWNING)
            {
                StartCoroutine(SpawnWave(waves[nextWave]));
            }
        }
        else
        {
            waveCountdown -= Time.deltaTime;
        }
    }
    private void WaveCompleted()
    {
        Debug.Log("Wave Completed");

        state = SpawnState.COUNTING;
        waveCountdown = timeBetweenWaves;

        nextWave++;

        if(nextWave == waves.Length)
        {
            nextWave = 0;//웨이브 끝나면 Wave0인 원래 웨이브로 되돌아가기
            Debug.Log("ALLWAVES COMPLETE! Looping...");
        }
    }

    private bool EnemyIsAlive()
    {
        // Until a search actually runs, this reports enemies as alive, so a cleared wave is
        // noticed up to about 1 s late. Objects tagged "Enemy", "Enemy2" and "Enemy3" are searched for.
        searchCountdown -= Time.deltaTime;
        if (searchCountdown <= 0)
        {
            searchCountdown = 1f;
            if (GameObject.FindGameObjectWithTag("Enemy") == null && GameObject.FindGameObjectWithTag("Enemy2") == null
                && GameObject.FindGameObjectWithTag("Enemy3") == null)
            {
                return false;
            }
        }
        return true;
    }

    IEnumerator SpawnWave(Wave _wave)
    {
        Debug.Log("Spawning Wave: " + _wave.name);
        state = SpawnState.SPAWNING;

        //enemy spawn
        for (int i = 0; i < _wave.count; i++)
        {
            
            SpawnEnemy(_wave.enemy);
            // Rate 2 means a 0.5 s gap. The gap is also waited after the last enemy, before the
            // state becomes WAITING. A rate of 0 makes the wait infinite.
            yield return new WaitForSeconds(1f/_wave.rate);//1초에 n마리씩 스폰, _wave.rate로 초당 rate값만큼 스폰

        }

        state = SpawnState.WAITING;//적 다잡으면 다음으로 넘어가기 설정해놨으므로 회귀

        yield break;
    }

    void SpawnEnemy(Transform _enemy)
    {
        //적 스폰
        Debug.Log("Spawning Enemy: " + _enemy.name);
        // With int arguments the top value is excluded, so every index from 0 to Length-1 can be
        // picked.
        Transform _sp = spawnPoints[Random.Range(0, spawnPoints.Length)];
        Instantiate(_enemy, _sp.position, _sp.rotation);
    }
}
