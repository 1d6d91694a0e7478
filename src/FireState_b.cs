/// <summary>
/// Further fire patterns; values start at 1.
/// </summary>
public enum FireState_b //为了不影响Boss3，新设置的FireState
{
    liuxing = 1,  //now parallel
    huoyao = 2,    //quicker
    sandan = 3,    //um...acc
    saoshe = 4,
    xialuo = 5, //um... acc
    tuoli = 6,    //now parallel?
    laser = 7,    //quicker laser
}
