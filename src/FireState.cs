/// <summary>
/// Fire patterns kept apart from Boss3's, which uses FireStateBossThree. Values start at 1, so 0
/// matches no pattern.
/// </summary>
public enum FireState //为了不影响Boss3，新设置的FireState
{
    
    p1_quanping = 1,  //小怪或者boss的直线子弹攻击
    p1_sandan = 2,    //小怪散弹攻击
    p1_saoshe = 3,    //小怪扫射
    p1_xuanzhuan = 4, //小怪旋转子弹
    p2_sandan = 5,    //boss1散弹头
    p2_saoshe = 6,    //boss扫射
    p2_zhixian = 7,   //boss1直线
    p3_huadong = 8,   //boss3滑动
    p3_miaozhun = 9,  //boss3瞄准
    p3_xialuo = 10,   //boss3下落
    p3_yidong = 11,   //boss3移动
    jiguang = 12,      //boss1激光
}
