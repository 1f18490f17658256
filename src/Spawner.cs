/*
 * Spawns a random item kind at an interval while the game is playing. Update adds up frame time,
 * and when the total reaches the rate it draws a random value and maps it through the percent
 * slider to an index. It then invokes the spawn event that matches the index. The rate starts at
 * half a second and is replaced each time a drop-rate change is reported.
 */
using UnityEngine;
using UnityEngine.Events;
using DORROLIX.Reactive;

public class Spawner : MonoBehaviour
{
    [SerializeField] private UnityEvent m_spawnRandomGood;
    [SerializeField] private UnityEvent m_spawnRandomBad;
    [SerializeField] private UnityEvent m_spawnRandomMultiplier;
    [SerializeField] private UnityEvent m_spawnRandomLife;
    [SerializeField] private UnityEvent m_spawnRandomTimeSlowdown;
    [SerializeField] private PercentSlider m_percentSlider;

    private bool m_isPlaying;
    private float m_timer;
    private float m_rate = 0.5f;

    public void PauseGame()
    {
        m_isPlaying = false;
    }

    public void UnPauseGame()
    {
        m_isPlaying = true;
    }

    public void OnGameStart()
    {
        m_isPlaying = true;
    }

    public void OnDropRateValueChanged(float a_value)
    {
        m_rate = a_value;
    }


    public void OnGameOver()
    {
        m_isPlaying = false;
    }

    [System.Serializable]
    public class SpawnPair
    {
        public int Range;
        public DORROLIXGameEvent GameEvent;
    }

    private void Spawn()
    {
        float value = UnityEngine.Random.Range(0.0f, 1.0f);

        // The index order is bad, good, life, multiplier, slowdown; -1 or any higher index spawns
        // nothing.
        switch (m_percentSlider.GetIndex(value))
        {
            case 0: m_spawnRandomBad.Invoke(); break;
            case 1: m_spawnRandomGood.Invoke(); break;
            case 2: m_spawnRandomLife.Invoke(); break;
            case 3: m_spawnRandomMultiplier.Invoke(); break;
            case 4: m_spawnRandomTimeSlowdown.Invoke(); break;
            default: break;
        }
    }

    private void Update()
    {
        if (!m_isPlaying)
            return;

        m_timer += Time.deltaTime;

        if(m_timer >= m_rate)
        {
            Spawn();
            // Subtracting instead of zeroing keeps the leftover time, so rate 0.5 and timer 0.53
            // leave 0.03; at most one spawn happens per frame.
            m_timer -= m_rate;
        }
    }
}
