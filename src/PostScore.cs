/*
 * Connects UI buttons to the Social API. Each handler first authenticates the local user and acts
 * only on success, by reporting the saved high score or by opening the achievements or leaderboard
 * screen.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms.GameCenter;
using UnityEngine.SocialPlatforms;

public class PostScore : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}

    public void OnAchievementSubmit()
    {
    }

    public void OnScoreSubmit()
    {
        // The high score is stored as a float, and the cast to long drops the fraction, so 1234.9
        // is reported as 1234. An unset key reads as 0.
        long temp = (long)PlayerPrefs.GetFloat("highScore");

        Social.localUser.Authenticate(success =>
        {
            if (success)
            {
                Social.ReportScore(temp, "YOUR_LEADERBOARD_ID",
                    (bool result) => { });
            }
        });
    }
    public void OnShowAchievement()
    {
        Social.localUser.Authenticate(success =>
        {
            if (success)
            {
                Social.ShowAchievementsUI();
            }
        });
    }
    public void OnShowLeaderBoard() {
        Social.localUser.Authenticate(success =>
        {
            if (success)
            {
                Social.ShowLeaderboardUI();
            }
        });
    }
}
