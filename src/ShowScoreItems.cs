using UnityEngine;

/// <summary>
/// The result window of a finished level: score, kill share and grade; keeps the best score, opens
/// the next level on the level map and posts the score to the score server.
/// </summary>
public class ShowScoreItems : MonoBehaviour
{
	public UILabel ScoreLabel;			//本关得分
	public UILabel BestScoreLabel;		//最高得分
	public UILabel PercentLabel;		//排行百分比
	public PersentAnimation KillPercent;	//击杀率
	public UILabel AppraiseLabel;		//评价

	public void ShowScoreUI()
	{
		int score = SystemControl.instance.GetScore();
		int level = Global.GetLevel();
		DifficultyType difficulty = Global.GetDifficulty();
		PlayerAccounts accounts = PlayerAccounts.GetIntance();

		ScoreLabel.text = score.ToString();
		KillPercent.UpdateScore(accounts.GetKilledPercent());
		AppraiseLabel.text = accounts.getAppraiseString();

		LevelScoreManager.GetInstance().RecordScore(level, score, difficulty);
		BestScoreLabel.text = LevelScoreManager.GetInstance().GetRecoredScore(level, difficulty).ToString();

		// 排行: the share of the saved table's scores for this level and difficulty that the score reaches.
		AllPercentInfos tables = new AllPercentInfos();
		tables.LoadeFromFile();
		PercentInfo table = tables.GetPercentInfo(level, (int)difficulty);
		if (table != null)
		{
			int reached = System.Array.FindAll(table.scores, s => score >= s).Length;
			PercentLabel.text = reached * 100 / table.scores.Length + "%";
		}

		// The window shows only for a finished level: the next card on the level map opens.
		int opened = Global.GetNormalLevel() + 1;
		if (LevelManager.GetInstance().CurrentHighestLevelOfPassed < opened)
		{
			LevelManager.GetInstance().CurrentHighestLevelOfPassed = opened;
		}

		// 上传分数
		ScoreInfo info = new ScoreInfo();
		info.id = DataManager.GetDeviceUniqueIdentifier();
		info.name = info.id;
		info.score = score;
		info.difficulty = (int)difficulty;
		info.level = level;
		GameObject up = new GameObject("UpScore");
		up.AddComponent<UpScore>().jsonstring = info.ToJSON().serialized;
	}
}
