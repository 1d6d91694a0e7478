/// <summary>
/// 游戏当前所处的状态
/// </summary>
public enum GameState {
    GameRunning = 0,    //游戏正在运行
    GamePause = 1,      //游戏暂停
	GameFail = 2,       //游戏失败
	EnterScence = 3,    //入场景
	ExitScence = 4,     //出场景
    GameLoading = 5,    //游戏正在加载
    /// <summary>
    /// Normal has no explicit number, so it takes 6.
    /// </summary>
    Normal
}
