/*
 * Data types for score tables and leaderboard entries that convert to and from JSON. PercentInfo
 * holds one score list for a difficulty and level. AllPercentInfos holds many of them and saves
 * them as one JSON string under a fixed storage key. It loads them back, asking DataManager to
 * seed defaults when nothing is stored, and finds one by level and difficulty. ScoreInfo
 * serializes a single named score.
 */
using WyrmTale;


public class PercentInfo {
    public int difficulty;
    public int level;
    public int[] scores;

    public PercentInfo()
    {

    }

    /// <summary>
    /// Both overloads read scores, difficulty and level; the string form first parses the text into
    /// a JSON object.
    /// </summary>
    public void ParseJson(string jsonstring) {
        JSON json = new JSON();
        json.serialized = jsonstring;
        scores = json.ToArray<int>("scores");
        difficulty = json.ToInt("difficulty");
        level = json.ToInt("level");
    }

    public void ParseJson(JSON js) {
        scores = js.ToArray<int>("scores");
        difficulty = js.ToInt("difficulty");
        level = js.ToInt("level");
    }

    public JSON ToJSON() {
        JSON js = new JSON();

        js["scores"] = scores;
        js["difficulty"] = difficulty;
        js["level"] = level;

        return js;
    }
}

public class AllPercentInfos {
    public PercentInfo[] percentInfos;

    public AllPercentInfos()
    {

    }

    public AllPercentInfos(int[][] data) {
        intit(data);
    }

    public void ParseJson(string jsonstring) {
        JSON json = new JSON();
        json.serialized = jsonstring;

        // The array key "reslut" must match the one ToJSON writes, or saved data will not load
        // back.
        JSON[] arr = json.ToArray<JSON>("reslut");
        int length = arr.Length;
        percentInfos = new PercentInfo[length];
        for (int i = 0; i < length; i++) {
            PercentInfo percentInfo = new PercentInfo();
            percentInfo.ParseJson(arr[i]);
            percentInfos[i] = percentInfo;
        }
    }

    public JSON ToJSON() {
        JSON js = new JSON();

        int length = percentInfos.Length;
        JSON[] arr = new JSON[length];
        for (int i = 0; i < length; i++) {
            arr[i] = percentInfos[i].ToJSON();
        }

        js["reslut"] = arr;

        return js;
    }

    public void SaveData() {
        // Nothing is written when the list is null or empty; otherwise the current date is stored
        // alongside the data.
        if (percentInfos != null && percentInfos.Length > 0)
        {
            DataManager.SaveValue("Key_AllPercentInfos", ToJSON().serialized);

            //设置存储日期
            DataManager.SaveValue("key_lastDropdown", System.DateTime.Now.ToShortDateString());
        }
    }

    public void LoadeFromFile() {
        string jsonstring = DataManager.GetString("Key_AllPercentInfos");
        if (string.IsNullOrEmpty(jsonstring))
        {
            // When the key is empty, DataManager seeds default data and the string is read again.
            DataManager.initPercentInfo();
            jsonstring = DataManager.GetString("Key_AllPercentInfos");
        }
        ParseJson(jsonstring);
    }

    /// <summary>
    /// A linear search that returns the first entry matching both level and difficulty, or null
    /// when none matches.
    /// </summary>
    public PercentInfo GetPercentInfo(int level, int diffculty) {
        int length = percentInfos.Length;
        for (int i = 0; i < length; i++)
        {
            PercentInfo info = percentInfos[i];
            if (info.level == level && info.difficulty == diffculty)
            {
                return info;
            }
        }
        return null;
    }

    public void intit(int[][] data) {
        int length = data.Length;
        percentInfos = new PercentInfo[length];
        for (int i = 0; i < length; i++)
        {
            int[] scores = data[i];
            DifficultyType difficulty = DifficultyType.Easy;
            // Rows map by position: rows 0 to 5 are Easy levels 0 to 5, rows 6 to 10 are Normal
            // levels 1 to 5, and any later rows are Normal level 0; e.g. row 8 becomes Normal
            // level 3.
            int level = i;
            if (i >= 6)
            {
                difficulty = DifficultyType.Normal;

                level = i - 5;
                if (i > 10)
                {
                    level = 0;
                }
            }
            PercentInfo info = new PercentInfo();
            info.level = level;
            info.difficulty = (int)difficulty;
            // The row array is stored by reference, not copied.
            info.scores = scores;

            percentInfos[i] = info;
        }
    }
}

public class ScoreInfo {

    public string id;
    public string name;
    public int score;
    public int difficulty;
    public int level;

    public ScoreInfo()
    {

    }

    public void ParseJson(string jsonstring) {
        JSON json = new JSON();
        json.serialized = jsonstring;
        id = json.ToString("id");
        name = json.ToString("name");
        score = json.ToInt("score");
        difficulty = json.ToInt("difficulty");
        level = json.ToInt("level");
    }

    public JSON ToJSON() {
        JSON js = new JSON();

        js["id"] = id;
        js["name"] = name;
        js["score"] = score;
        js["difficulty"] = difficulty;
        js["level"] = level;

        return js;
    }


}
