using UnityEngine;
using UnityEngine.SocialPlatforms;

/// <summary>
/// Leaderboard and achievements through Unity's Social API. A reported score brings back the local
/// user's all-time rank, which is stored through DMDataManager.SetScoreRankingAllTime.
/// </summary>
public class DMManagerGameService : MonoBehaviour {

	private const string LeaderboardScoreID			= "YOUR_LEADERBOARD_SCORE_ID";
	private const string AchievementScorePointsID	= "YOUR_ACHIEVEMENT_SCORE_POINTS_ID";
	private const string AchievementPlayCountID		= "YOUR_ACHIEVEMENT_PLAY_COUNT_ID";

	// The score achievement completes at one minute seated (60,000), the play-count one at 100 plays.
	private const double AchievementScorePointsGoal	= 60000.0;
	private const double AchievementPlayCountGoal	= 100.0;

	protected static DMManagerGameService 	instance		= null;
	public static DMManagerGameService Instance			{ get { return instance; } }

	// Singleton
	void Awake() {
		if (instance != null && instance != this) {
			Destroy (gameObject);
			return;
		}
		instance = this;
	}
	
	void OnApplicationQuit () {
		instance = null;
	}

	void Start () {
		Social.localUser.Authenticate ((bool success) => {
			Debug.Log ("Game Service : Authenticate " + success);
		});
	}

	public void ReportScore (long score) {
		Social.ReportScore (score, LeaderboardScoreID, (bool success) => {
			if ( success ) {
				LoadScoreRankingAllTime ();
			}
		});
	}

	private void LoadScoreRankingAllTime () {
		ILeaderboard leaderboard = Social.CreateLeaderboard ();
		leaderboard.id = LeaderboardScoreID;
		leaderboard.timeScope = TimeScope.AllTime;
		leaderboard.LoadScores ((bool success) => {
			if ( success && leaderboard.localUserScore != null ) {
				DMDataManager.Instance.SetScoreRankingAllTime (leaderboard.localUserScore.rank);
			}
		});
	}

	public void SubmitAchievementScorePoints (long score) {
		ReportProgress (AchievementScorePointsID, score / AchievementScorePointsGoal);
	}

	// Called every stepCount plays with the all-time play count.
	public void SubmitAchievementPlayCount (int stepCount, int playCount) {
		ReportProgress (AchievementPlayCountID, playCount / AchievementPlayCountGoal);
	}

	private void ReportProgress (string achievementID, double ratio) {
		Social.ReportProgress (achievementID, System.Math.Min (ratio, 1.0) * 100.0, (bool success) => {});
	}

	public void ShowAchievements () {
		Social.ShowAchievementsUI ();
	}

	public void ShowLeaderboardScore () {
		Social.ShowLeaderboardUI ();
	}
}
