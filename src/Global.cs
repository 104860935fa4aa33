/*
 * Holds the game state that the other scripts read and write through statics: phase, speed, drop
 * slot, height, combo counts and high scores. In phase 1, Update sweeps dropIndex back and forth
 * and raises the speed as the stack grows. ResetGame restores the round state and counts plays
 * toward an ad, and PostScore saves the scores and reports them to the social leaderboards.
 */
using UnityEngine;

public class Global : MonoBehaviour {

    const float initialSpeed = 2;

    public int adLoadInterval;

    public int maxSpeed;
    public int speedIncrementInterval;

    public static int dropIndex;

    //0 = Menu, 1 = In Game, 2 = Dropping, 3 = Done
    public static int phase;
    public static float speed;

    public static bool gameStarted;

    public static int heightCounter;
    public static int comboCounter;

    float indexCounter;

    public static int bestCombo;
    public static int localHighscore;

    static int playCount;

    bool loaded;
	// Use this for initialization
	void Start () {

        //If game restarted through Unity
        comboCounter = 0;
        dropIndex = 0;
        phase = 0;
        speed = initialSpeed;
        gameStarted = false;
        heightCounter = 0;
        nextSpeedIncreaseHeight = 4;

        localHighscore = PlayerPrefs.GetInt("Highscore");

        playCount = 0;

        // Ads are cached once at start so a later ShowAd call has something to display.
        AdBuddizBinding.SetAndroidPublisherKey("YOUR_ADBUDDIZ_PUBLISHER_KEY");
        AdBuddizBinding.CacheAds();
	}
	
	// Update is called once per frame
	void Update () {

        if (phase == 1)
        {
            // The sine sweeps from 0.75 to 8.25, so the truncated index runs from 0 to 8; for
            // example, sin = 0 gives 4.5, which becomes 4. At the starting speed of 2, one full
            // sweep takes about 3.14 s.
            indexCounter = (Mathf.Sin(Time.timeSinceLevelLoad * speed)*3.75f) + 4.5f;
            dropIndex = (int)(indexCounter);

            SpeedIncrease();
            checkAchievements();
        }

        // An ad is shown only on the end screen once enough rounds have been reset, and playCount
        // then restarts at 0.
        if (playCount >= adLoadInterval && phase == 3)
        {
            LoadAd();
        }
        else if(playCount == adLoadInterval - 1 && !loaded)
        {
            loaded = true;
        }
	}

    void LoadAd()
    {
        AdBuddizBinding.ShowAd();
        loaded = false;
        playCount = 0;
    }

    public static void ResetGame()
    {
        dropIndex = 0;
        phase = 0;
        speed = initialSpeed;
        gameStarted = false;
        heightCounter = 0;
        nextSpeedIncreaseHeight = 4;
        localHighscore = PlayerPrefs.GetInt("Highscore");
        // The saved value overwrites bestCombo, so it carries across rounds and app restarts.
        bestCombo = PlayerPrefs.GetInt("BestCombo");
        comboCounter = 0;

        playCount++;
    }

    public static void PostScore()
    {
        // The high score is written only when beaten, while BestCombo is always written because
        // checkCombo already keeps it at its maximum.
        if(heightCounter > localHighscore)
        {
            PlayerPrefs.SetInt("Highscore", heightCounter);
        }
        PlayerPrefs.SetInt("BestCombo", bestCombo);

        // The report callbacks ignore success, so a failed report goes unnoticed.
        Social.ReportScore(heightCounter, "LEADERBOARD_ID_HIGHEST_STACK", success => { });
        Social.ReportScore(bestCombo, "LEADERBOARD_ID_BEST_COMBO", success => { });
    }

    public static void checkCombo()
    {
        if(bestCombo < comboCounter)
        {
            bestCombo = comboCounter;
        }
    }

    void checkAchievements()
    {
        // This runs every frame in phase 1, so each milestone is reported again for as long as the
        // counter holds that exact value.
        switch(heightCounter)
        {
            case 50:
                Social.ReportProgress("ACHIEVEMENT_ID_HEIGHT_50", 100, success => { });
                break;

            case 100:
                Social.ReportProgress("ACHIEVEMENT_ID_HEIGHT_100", 100, success => { });
                break;

            case 200:
                Social.ReportProgress("ACHIEVEMENT_ID_HEIGHT_200", 100, success => { });
                break;

            case 300:
                Social.ReportProgress("ACHIEVEMENT_ID_HEIGHT_300", 100, success => { });
                break;

            case 500:
                Social.ReportProgress("ACHIEVEMENT_ID_HEIGHT_500", 100, success => { });
                break;

            default:
                break;
        }

        switch(comboCounter)
        {
            case 25:
                Social.ReportProgress("ACHIEVEMENT_ID_COMBO_25", 100, success => { });
                break;

            case 50:
                Social.ReportProgress("ACHIEVEMENT_ID_COMBO_50", 100, success => { });
                break;

            case 100:
                Social.ReportProgress("ACHIEVEMENT_ID_COMBO_100", 100, success => { });
                break;

            default:
                break;
        }
    }

    static int nextSpeedIncreaseHeight = 4;

    void SpeedIncrease()
    {

        // An exact match is needed, and moving the threshold makes each step fire once; with
        // speedIncrementInterval 5, height 4 raises the speed from 2 to 3 and sets the next
        // threshold to 9.
        if(heightCounter == nextSpeedIncreaseHeight && speed != maxSpeed)
        {
            speed++;
            nextSpeedIncreaseHeight += speedIncrementInterval;
        }
    }
}
