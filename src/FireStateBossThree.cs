/// <summary>
/// Boss three attacks by phase; P2_b_none stands for no attack.
/// </summary>
public enum FireStateBossThree
{
    P1_a_direct = 1,  //直弹
    P1_b_diffuse = 2,    //弥漫
    P1_c_laser = 3,    //激光
    P1_d_rocket = 4, //火箭
    P2_a_Xmod = 5,    //交叉
    P2_b_none = 6,    //NULL
    P2_c_saoshe = 7,    //扫射
    P2_d_xuanzhuan = 8,   //旋转，蓝弹
}
