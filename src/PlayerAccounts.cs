/*
 * Tallies the enemies met and killed during a run and turns the kill share into a letter grade.
 * The shared instance is created lazily and reset on creation, which reads difficulty from Global
 * and picks grade thresholds by difficulty. Callers then count encounters and kills and read the
 * grade at the end.
 */
using UnityEngine;

//计算玩家得分的结算
public  class PlayerAccounts {
    static PlayerAccounts instance;

    public static PlayerAccounts GetIntance()
    {
        if (instance == null)
        {
            instance = new PlayerAccounts ();
            instance.ReSet();
        }
        return instance;
    }

	int enemyNum;
	int allEnemys;

	public bool NotReviveAfterDead;

    public DifficultyType difficulty;//游戏难度
    public float[] kill_p;//击杀率Target
	public float[] clearance_p;//清除百分比
	public float pass;//通过率


    void Start()
    {
        ReSet();
    }

    public void ReSet()
    {
        enemyNum = 0;
        allEnemys = 0;
        NotReviveAfterDead = false;

        difficulty = Global.GetDifficulty();
        int level = Global.GetLevel();

        // For levels above 5 the reset returns before the thresholds are assigned, leaving kill_p
        // as it was.
        if (level > 5)
        {
            return;
        }
        // Kill share (percent) a run needs for C, B, A, S, SS and SSS; below the first it is D.
        kill_p = difficulty == DifficultyType.Easy ? new float[] { 20, 40, 60, 80, 90, 100 } : new float[] { 15, 30, 50, 70, 85, 95 };
    }

    public void KilledTheEnemy()
    {
        enemyNum++;
    }

    public void EncounterEnemys()
    {
        allEnemys++;
    }

    public void NotRevive()
    {
        NotReviveAfterDead = true;
    }

    public int GetKilledPercent()
    {
        if (allEnemys != 0)
        {
            // Integer percent, truncated: 7 kills out of 9 encounters gives 77.7, returned as 77.
            // With no encounters an error is logged and 0 is returned.
            float percent = (float)enemyNum / allEnemys;
            percent = percent * 100;
            return (int)(percent);
        }
        else
        {
            Debug.LogError("allEnemys is null!!!");
        }

        return 0;
    }

    public float GetClearancePercent()
    {
		return 0;
    }

    public Appraise getAppraise(float killPer,float ClearancePercent){
        Appraise appraise = Appraise.D;
        // Each threshold met raises the grade to index plus one, so the last one met wins; with
        // the Easy table a kill share of 65 meets 20, 40 and 60 and gives (Appraise)3. The
        // clearance argument is not consulted.
        for (int i = 0; i < kill_p.Length; i++)
        {
            if (killPer >= kill_p[i])
                appraise = (Appraise)(i + 1);
        }
        return appraise;
    }
    public Appraise getAppraiseOverGame()
    {
        float kill = this.GetKilledPercent();
        float clear = this.GetClearancePercent();
        return getAppraise(kill,clear);
    }
    public string getAppraiseString()
    {
        Appraise appraise = getAppraiseOverGame();
        string appraiseStr = null;
        switch (appraise)
        {
            case Appraise.A: appraiseStr = "A"; break;
            case Appraise.B: appraiseStr = "B"; break;
            case Appraise.C: appraiseStr = "C"; break;
            case Appraise.D: appraiseStr = "D"; break;
            case Appraise.S: appraiseStr = "S"; break;
            case Appraise.SS: appraiseStr = "SS"; break;
            case Appraise.SSS: appraiseStr = "SSS"; break;
            // Values outside the seven named grades log an error and return null.
            default:
                Debug.LogError("no find Appraise type!!!");
                break;
        }
        return appraiseStr;
    }
}
