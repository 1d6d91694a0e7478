/*
 * Turns finger drags into movement of this object and tilt of a linked player turret. Only finger
 * 0's motion events act: each Updated phase passes the previous and current screen positions to
 * Moving. Moving shifts this object by the drag delta in screen space, clamps it inside a border
 * and projects it back onto the world plane at its current height, while the horizontal drag turns
 * the player's z angle within a range. Each frame, Update eases that angle back toward level.
 */
using UnityEngine;



[RequireComponent(typeof(FingerUpDetector))]
[RequireComponent(typeof(FingerMotionDetector))]
[RequireComponent(typeof(FingerDownDetector))]
public class InputControl : MonoBehaviour 
{

    public float speed_angle;
    public float angle_range;
    float angle_z;
    public float speed_angle_regain;

    public bool canMove;//按键控制武器转向
    private Vector2 StartPos;
	public float rangeCount=1f;

    public GameObject player;//需要转动的坦克炮塔
    public float frame_width;


    void OnFingerDown(FingerDownEvent e)
    {

    }
    void OnFingerMove(FingerMotionEvent e)
    {

        if (e.Finger.Index == 0)
        {
            if (e.Phase == FingerMotionPhase.Started)
            {
                // Started only records the anchor; the first delta is applied on the next update.
                StartPos = e.Position;
            }
            else if (e.Phase == FingerMotionPhase.Updated)
            {
                Moving(StartPos, e.Position);
                // Moving the anchor on each update makes every call use the delta since the last
                // event, not since the touch began.
                StartPos = e.Position;
            }

        }

    }

    void OnFingerUp(FingerUpEvent e)
    {

    }

    Vector3 GetWorldPos(Vector2 screenPos)
    {
        return Camera.main.ScreenToWorldPoint(new Vector3(screenPos.x, screenPos.y, 15));
    }

    Vector3 GetPosition(Ray ray)
    {
        Vector3 ori = ray.origin;
        Vector3 dir = ray.direction;
        Vector3 pos = new Vector3();

        pos.y = transform.position.y;
        pos.x = (pos.y - ray.origin.y) / dir.y * dir.x + ori.x;
        pos.z = (pos.y - ray.origin.y) / dir.y * dir.z + ori.z;


        return pos;

    }

    void Moving(Vector2 startPos, Vector2 fingerPos)
    {
        if (canMove)
        {
            Vector3 shipPos = Camera.main.WorldToScreenPoint(this.transform.position);
            //屏幕空间触摸移动位置
            shipPos.x += fingerPos.x - startPos.x;
            shipPos.y += fingerPos.y - startPos.y;


            //玩家角度改变——————————————————
            angle_z = player.transform.eulerAngles.z;
			// Dragging left (start x greater than current x) raises the angle; e.g. a 10 px left
			// drag with speed_angle 0.5 and rangeCount 1 adds 5 degrees.
			angle_z += rangeCount*(startPos.x - fingerPos.x) * speed_angle;

            //限定角度范围
            if (angle_z >= 180)
            {
                if (angle_z <= 360 - angle_range)
                {
                    angle_z = 360 - angle_range;
                }
            }
            else if (angle_z < 180)
            {
                if (angle_z >= angle_range)
                {
                    angle_z = angle_range;
                }
            }

            player.transform.eulerAngles = new Vector3(player.transform.eulerAngles.x, player.transform.eulerAngles.y, angle_z);
            
            //——————————————————————————————

            //限定触摸移动范围
            if (shipPos.x > (Screen.width - (frame_width / 800f) * Screen.height))
            {
                shipPos.x = Screen.width - (frame_width / 800f) * Screen.height;
            }
            else if (shipPos.x < (0 + (frame_width / 800f) * Screen.height))
            {
                shipPos.x = (0 + (frame_width / 800f) * Screen.height);
            }

            if (shipPos.y > (Screen.height - (frame_width / 800f) * Screen.height))
            {
                shipPos.y = Screen.height - (frame_width / 800f) * Screen.height;
            }
            else if (shipPos.y < (0 + (frame_width / 800f) * Screen.height))
            {
                shipPos.y = (0 + (frame_width / 800f) * Screen.height);
            }


            //	Mouse direction-to-position
            Ray ray = Camera.main.ScreenPointToRay(new Vector3(shipPos.x, shipPos.y, -1));
            this.transform.position = GetPosition(ray);
        }
    }
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
        // Each frame the tilt relaxes toward level at speed_angle_regain degrees per second:
        // angles up to 180 fall toward 0 and higher ones rise toward 360, each clamped so it stops
        // at level instead of overshooting.
        angle_z = player.transform.eulerAngles.z;

        if (angle_z >= 0 && angle_z <= 180)
        {
            angle_z -= Time.deltaTime * speed_angle_regain;
            if (angle_z <= 0)
            {
                angle_z = 0;
            }
        }
        else if (angle_z > 180 && angle_z <= 360)
        {
            angle_z += Time.deltaTime * speed_angle_regain;
            if (angle_z >= 360)
            {
                angle_z = 360;
            }
        }

        player.transform.eulerAngles = new Vector3(player.transform.eulerAngles.x, player.transform.eulerAngles.y, angle_z);
	}
}
