/*
 * Runs combat waves: NextWave spawns a difficulty-chosen wave over time, Enemy deaths shrink
 * curEnemies, and Update ends the wave once the list is empty, paying the reward and reopening the
 * map, or starting the outro after a boss.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class WaveManager : MonoBehaviour
{
    [HideInInspector]
    public List<GameObject> curEnemies = new List<GameObject>();

    [Header("General")]
    [SerializeField] List<Wave> waves = new List<Wave>();


    [Space]
    [SerializeField] Transform[] spawnPoints;


    [Header("Boss")]
    [SerializeField] GameObject boss;
    [SerializeField] Transform bossSpawnPoint;

    [Header("Other")]
    int waveNumber;
    bool waveActive = false;
    bool bossWave = false;

    void Update()
    {
        // waveActive is set only after spawning finishes, so the wave cannot end early while all
        // enemies spawned so far are dead.
        if (waveActive && curEnemies.Count == 0)
        {
            if (!bossWave)
            {
                waveActive = false;
                EndWave();
            }
            else if (bossWave)
            {
                // Cleared as well, so the outro starts only once.
                waveActive = false;
                Game.game.ui.StartCoroutine(Game.game.ui.OutroScreen());
            }
        }
    }

    public void NextWave()
    {
        curEnemies.Clear();
        StartCoroutine(Spawn());
    }

    public void EndWave()
    {
        Game.game.player.AddMoney(waves[waveNumber].reward);

        Game.game.map.BlockWays(false);
    }

    IEnumerator Spawn()
    {
        // Random.Range excludes its upper bound: difficult below 2 picks waves 0–4, 2 to under 3
        // picks 5–9, 3 or more picks 10–14; e.g. 2.4 gives 5–9.
        if(Game.game.difficult < 2)
        {
            waveNumber = Random.Range(0, 5);
        }
        else if(Game.game.difficult >= 2 && Game.game.difficult < 3)
        {
            waveNumber = Random.Range(5, 10);
        }
        else if(Game.game.difficult >= 3)
        {
            waveNumber = Random.Range(10, 15);
        }

        for (int x = 0; x < waves[waveNumber].enemy.Length; x++)
        {
            // enemy, spawnCount and spawnRates are parallel; each of the spawnCount[x] enemies
            // waits spawnRates[x] seconds, then appears at a random spawn point.
            for (int i = 0; i < waves[waveNumber].spawnCount[x]; i++)
            {
                yield return new WaitForSeconds(waves[waveNumber].spawnRates[x]);
                int y = Random.Range(0, spawnPoints.Length);
                GameObject enemy = Instantiate(waves[waveNumber].enemy[x], spawnPoints[y].position, spawnPoints[y].rotation);
                enemy.GetComponent<Enemy>().SetTarget();
                curEnemies.Add(enemy);
            }
        }

        waveActive = true;
    }

    public void SpawnBoss()
    {
        bossWave = true;

        GameObject bs = Instantiate(boss, bossSpawnPoint.position, bossSpawnPoint.rotation);

        bs.GetComponent<Enemy>().SetTarget();
        curEnemies.Add(bs);

        // The lone boss is already spawned, so the wave goes active at once.
        waveActive = true;
        print("Spawn boss!");
    }
}
