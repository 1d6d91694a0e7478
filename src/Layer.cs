/// <summary>
/// Bit masks, each 1 shifted left by a layer index, so members combine with OR into a layer mask;
/// Plane | Enemy is 512 + 2048 = 2560.
/// </summary>
public enum Layer
{
	Default = 1 << 0,
	TransparentFX = 1 << 1,
	IgnoreRaycast = 1 << 2,
	Water = 1 << 4,
	Scene = 1 << 8,
	
	Plane = 1 << 9,
	//先不用，showradio会用到
	Bullet = 1 << 10,
	Enemy = 1 << 11,
	Gui = 1 << 12,
	Boss = 1 << 13,
	GameItem = 1 << 14, //道具
	
	Tank = 1 << 15, //坦克
	
	EnterScene = 1 << 16, // 入场
	
	Boss2_anim_01 = 1 << 17,
	Boss2_anim_02 = 1 << 18,
	Boss2_anim_03 = 1 << 19,
	
	blackBg = 1 << 20, //Boss2le出现的黑色
	Boss2_start = 1 << 21, //boss2开始的动画
	
	MaskLayer = 1 << 22, //可以使屏幕变灰的对象
}
