/*
 * Keeps the run score and the saved high score. Initialize subscribes to the add-score, game-over
 * and collect-toggle events and loads the stored high score. Each added amount is scaled by
 * m_highScoreMultiplier and truncated. Whenever the score passes the high score, the high score
 * follows it, is announced and is saved at once. OnGameStart resets per-run state.
 */
using DORROLIX.Reactive;
using UnityEngine;

[CreateAssetMenu(fileName = "ScoreManager", menuName = "Game/Score")]
public class Score : ScriptableInitializeable
{
    public DORROLIXReactiveInt m_score;
    public DORROLIXReactiveInt m_highScore;
    public DORROLIXReactiveFloat m_highScoreMultiplier;
    public IntEvent m_newHighScore;
    public DORROLIXReadOnlyIntEvent m_onAddScore;
    public DORROLIXGameEvent m_gameOverEvent;
    public BoolEvent m_scoreCollectActiveEvent;
    private bool m_isNewHighScore;

    /// <summary>
    /// Key for the stored high score. A key with no stored value starts the high score at 0.
    /// </summary>
    [SerializeField] private string SCORE_IDENTIFIER = "highscore_0";

    private bool m_scoreCollectActive = true;

    public override void Initialize()
    {
        m_onAddScore.Subscribe(AddScore);
        m_gameOverEvent.Subscribe(UpdateHighScore);
        m_scoreCollectActiveEvent.Subscribe(SetScoreCollectActive);

        if (ES2.Exists(SCORE_IDENTIFIER))
        {
            m_highScore.Value = ES2.Load<int>(SCORE_IDENTIFIER);
        }
        else
        {
            m_highScore.Value = 0;
        }
    }

    public void UpdateHighScore()
    {
        // Saves again at game over only if this run set a new high score.
        if(m_isNewHighScore)
        {
            ES2.Save(m_highScore.Value, SCORE_IDENTIFIER);
        }
    }

    public void OnGameStart()
    {
        m_scoreCollectActive = true;
        m_isNewHighScore = false;
        m_score.Value = 0; 
    }

    public void SetScoreCollectActive(bool a_value)
    {
        m_scoreCollectActive = a_value;
    }

    public void AddScore(DORROLIXReadOnlyInt a_score)
    {
        if(!m_scoreCollectActive)
        {
            return;
        }
        // Example: 10 points at multiplier 1.5 add 15, while 1.25 adds 12, because the cast drops
        // the fraction.
        m_score.Value += (int)(a_score.Value * m_highScoreMultiplier);
        CheckForHighScore();
    }

    private void CheckForHighScore()
    {
        if(m_score.Value > m_highScore.Value)
        {
            m_isNewHighScore = true;
            m_highScore.Value = m_score.Value;
            m_newHighScore.OnNext(m_highScore.Value);
            ES2.Save(m_highScore.Value, SCORE_IDENTIFIER);
        }
    }

}
