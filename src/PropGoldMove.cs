/*
 * Moves a gold prop across the XZ plane with a random starting velocity that changes each frame.
 * When the prop leaves the area bounded by SystemControl's lefttop and rightbottom corners, it is
 * handed to PropsControl.GetDestroy. ReSet picks the velocity and runs from Start and RestartMove.
 * Pause and Resume only toggle the component, so the velocity and MoveTime survive a pause.
 */
using UnityEngine;

public class PropGoldMove : PropMoveControl {

    //重力加速度
    public float x_a_v;
    public float z_a_v;
    //随机的初速度
    public float min_speed_x;
    public float max_speed_x;
    public float min_speed_z;
    public float max_speed_z;
    public float MinSpeedOfX;
    public float MinSpeedOfZ;
    public bool returntopool = false;


    //开枪时刻的初速度
    private float _speed_x;
    private float _speed_z;

    [HideInInspector]
    public float MoveTime;

    public override void RestartMove()
    {
        this.enabled = true;
        returntopool = false;
        ReSet();
    }

    public override void Resume()
    {
        enabled = true;
    }

    public override void Pause()
    {
        enabled = false;
    }

    void Start () {
        ReSet();
	}

    //重置道具的一些参数
    void ReSet()
    {
        //设置初速度
        do
        {
            // The loop repeats until both components are nonzero. A parity test on an integer
            // drawn from 1 to 99 flips the sign of X about half the time, so X can point either
            // way while Z keeps the sign of its range.
            _speed_x = UnityEngine.Random.Range(min_speed_x, max_speed_x);
            if (UnityEngine.Random.Range(1, 100) % 2 == 0)
            {
                _speed_x *= -1;
            }
            _speed_z = UnityEngine.Random.Range(min_speed_z, max_speed_z);

        } while (_speed_x * _speed_z == 0);
        //时间归零
        MoveTime = 0;
        enabled = true;
    }
	
	//计算位置
	public void Update () {

        MoveTime += Time.deltaTime;
        float timedetails = Time.deltaTime;

        float pos_x = transform.position.x;
        float pos_z = transform.position.z;
        //先后左右运动
        if (Mathf.Abs(_speed_x) > MinSpeedOfX)
        {
            // X only changes while its magnitude is above MinSpeedOfX; below that it keeps its
            // current value.
            changeSpeed_x(timedetails);
        }
        //上下运动
        changeSpeed_z(timedetails);

        float next_pos_x = pos_x + _speed_x * timedetails;
        float next_pos_z = pos_z + _speed_z * timedetails;

        // Y is never touched, so the prop stays at its spawn height.
        transform.position = new Vector3(next_pos_x, transform.position.y, next_pos_z);

        //escape if reach borders
        if (IsReachedBorder() != CrossBorder.Normal)
        {
            // Crossing any side ends the move. The prop goes to PropsControl.GetDestroy, is
            // flagged for the pool, and stops updating until RestartMove.
            this.GetComponent<PropsControl>().GetDestroy();
            returntopool = true;
            this.enabled = false;
        }
	
	}
    void changeSpeed_x(float t)
    {
        // x_a_v always pulls the speed toward zero, subtracting when moving right and adding when
        // moving left.
        if (_speed_x > MinSpeedOfX)
        {
            _speed_x = _speed_x - x_a_v * t;
            return;
        }
        if (_speed_x < -1 * MinSpeedOfX)
        {
            _speed_x = _speed_x + x_a_v * t;
            return;
        }
        _speed_x = MinSpeedOfX;
    }
    void changeSpeed_z(float t)
    {
        // Z speed falls by z_a_v per second. A result strictly between -5 and 5 jumps to -5,
        // skipping the slow zone, and MinSpeedOfZ is the floor. Example: 6 with z_a_v 20 over 0.05
        // s becomes 5, which is kept; 4.9 would become -5.
        _speed_z = _speed_z - z_a_v * t;
        if (_speed_z > -5 && _speed_z < 5)
        {
            _speed_z = -5;
        }
        if (_speed_z < MinSpeedOfZ)
        {
            _speed_z = MinSpeedOfZ;
        }
    }
    public float AngleToRadian(float ang)
    {
        return ang * Mathf.PI / 180;
    }

    /// <summary>
    /// 当前位置是否出界
    /// </summary>
    /// <returns></returns>
    public CrossBorder IsReachedBorder()
    {
        Vector3 lefttop = SystemControl.instance.lefttop;
        Vector3 rightbottom = SystemControl.instance.rightbottom;

        Vector3 cur_pos = transform.position;

        // rightbottom holds the minimum X and Z and lefttop the maximum. Checks run left, right,
        // down, up, so only the first side crossed is reported.
        if (cur_pos.x < rightbottom.x)
            return CrossBorder.Left;
        if (cur_pos.x > lefttop.x)
            return CrossBorder.Right;
        if (cur_pos.z < rightbottom.z)
            return CrossBorder.Down;
        if (cur_pos.z > lefttop.z)
            return CrossBorder.Up;
        return CrossBorder.Normal;

    }
}
