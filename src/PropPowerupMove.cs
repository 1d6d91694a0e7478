/*
 * Moves a powerup prop in straight lines inside the visible area and bounces it off the edges.
 * After LineMoveTime seconds it hands the prop to PropsControl.GetDestroy, blinking its renderer
 * during the last shadeTime seconds. RestartMove builds the bounds from the camera, nudges the
 * prop inside, picks a random heading and resets the timers. Resume calls RestartMove, so resuming
 * restarts the whole move. Each frame, MoveToBorder uses IsReachedBorder to look one step ahead
 * and GetRandomDrect to reflect the heading.
 */
using UnityEngine;

public class PropPowerupMove : PropMoveControl {

	public float CircleMoveStartRadius = 1.0f;
	public float LineMoveTime;
	public float shadeTime;
	public float CircleMoveStartSpeed;
	
	Vector3 m_CircleCenter;
	
	string status;
	
	float m_AngleCircle;
	float m_CurrentTime; 
	
	bool IsCirleMove;
	
	TweenAlpha ta;

	//闪烁的材质
	public Renderer render;
	
	public float interval;
	
	float _shader_time;
	
	Vector3 lefttop;
	Vector3 rightbottom;
	public float cameraHight;

    public float LinearMoveSpeed;

    private Vector3 localSpeed;
    private float speedAngle;
    private float timeMove; 

    public Vector3 movedrect;

    /// <summary>
    /// Maps the screen's top-right pixel and its origin to world points at depth cameraHight. These
    /// give the maximum (lefttop) and minimum (rightbottom) corners that IsReachedBorder compares X
    /// and Z against.
    /// </summary>
    public void InitScreenPos()
    {
        float height = Screen.height;
        float width = Screen.width;
        float x = 0;
        float y = 0;

        Vector3 pos = new Vector3(width, height, cameraHight);
        lefttop = SystemControl.instance.CameraMain.ScreenToWorldPoint(pos);
        pos = new Vector3(x, y, cameraHight);
        rightbottom = SystemControl.instance.CameraMain.ScreenToWorldPoint(pos);
    }

	public override void RestartMove() 
	{
		this.enabled = true ;

        InitScreenPos();
		
		m_AngleCircle = 0f ;
		status = "start";

        CrossBorder cb = IsReachedBorder();

        // Steps the prop 1 unit inward per pass until the next step stays inside. movedrect still
        // holds its previous heading here, so the lookahead uses that heading.
        while (cb != CrossBorder.Normal)
        {
            PutRightPosition(cb);
            cb = IsReachedBorder();
        }

        // Normal makes GetRandomDrect draw a fresh heading; the zero vector passed as the last
        // heading is ignored in that case.
        movedrect = GetRandomDrect(CrossBorder.Normal, Vector3.zero);

		IsCirleMove = false;
		m_CurrentTime = 0f ;
		_shader_time = interval ;
		// The renderer is shown again in case the previous blink left it hidden.
		render.enabled = true ;
	}

	public override void Resume()
	{
		RestartMove() ;
	}

	public override void Pause()
	{
		this.enabled = false ;
	}
	
	void OnDisable ()
	{
		IsCirleMove = false ;
		m_CurrentTime = 0;
   	}
	
	void OnEnable()
   	{
		IsCirleMove = false ;
		m_CurrentTime = 0;
   	}
	
	void Update ()
	{
		MoveToBorder() ;
	}

    /// <summary>
    /// 移动
    /// </summary>
    public void MoveToBorder()
    {
        m_CurrentTime += Time.deltaTime;

        // Blinking starts once elapsed time is within shadeTime of LineMoveTime. Example:
        // LineMoveTime 8 and shadeTime 2 blink from 6 s and destroy at 8 s.
        if (m_CurrentTime >= LineMoveTime - shadeTime)
        {
            shaderProp();
        }
        if (m_CurrentTime >= LineMoveTime)
        {
            // Disabling stops later Update calls, but the rest of this frame's move still runs.
            this.enabled = false;
            this.GetComponent<PropsControl>().GetDestroy();
        }

        CrossBorder cl = IsReachedBorder();
        if (cl == CrossBorder.Normal)
        {
            this.transform.position += movedrect * LinearMoveSpeed * Time.deltaTime;
        }
        else
        {
            // On a predicted crossing the heading is reflected before moving, so the prop bounces
            // instead of leaving.
            movedrect = GetRandomDrect(cl, movedrect);
            this.transform.position += movedrect * LinearMoveSpeed * Time.deltaTime;

        }

    }


    public Vector3 GetRandomDrect(CrossBorder type, Vector3 LastDrect)
    {
        Vector3 randVec = new Vector3();
        switch (type)
        {
            //如果是在界限范围内生成的，那么自身随机生成
            case CrossBorder.Normal:
                do
                {
                    // Integer X and Z from -100 to 100 are normalized into a flat direction and
                    // redrawn while PerpendicularToNormal rejects them.
                    int rand_x = UnityEngine.Random.Range(-100, 101);
                    int rand_y = 0;
                    int rand_z = UnityEngine.Random.Range(-100, 101);

                    randVec = new Vector3(rand_x, rand_y, rand_z).normalized;
                }
                while(PerpendicularToNormal(randVec));
                
                break;
            case CrossBorder.Left:
                // Reflecting across the edge's normal flips only the component along that axis.
                // Example: (-0.6, 0, 0.8) at the left edge becomes (0.6, 0, 0.8).
                randVec = Vector3.Reflect(LastDrect, Vector3.right);
                break;
            case CrossBorder.Right:
                randVec = Vector3.Reflect(LastDrect, Vector3.left);
                break;
            case CrossBorder.Up:
                randVec = Vector3.Reflect(LastDrect, Vector3.back);
                break;
            case CrossBorder.Down:
                randVec = Vector3.Reflect(LastDrect, Vector3.forward);
                break;
            default : 
                break;
        }
        return randVec.normalized;

    }

    public bool PerpendicularToNormal(Vector3 drect)
    {
      // Returns true for directions within 20 degrees of either axis or within 20 degrees of
      // perpendicular to it, tested against X and then Z. With Y at zero, only diagonal bands
      // pass, such as a 45 degree heading.
      float ang =  Vector3.Angle(drect,Vector3.right);
      if (ang <= 20)
          return true;
      if (ang < 110 && ang > 70)
          return true;
      if (ang > 160)
          return true;
      float angForward = Vector3.Angle(drect, Vector3.forward);
      if (angForward <= 20)
          return true;
      if (angForward < 110 && angForward > 70)
          return true;
      if (angForward > 160)
          return true;

      return false;

        
    }

    /// <summary>
    /// 当前位置是否出界
    /// </summary>
    /// <returns></returns>
    public CrossBorder IsReachedBorder()
    {
		Vector3 cur_pos = transform.position;

        //再走一步是否出界
       cur_pos += movedrect * LinearMoveSpeed * Time.deltaTime;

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

    public void PutRightPosition(CrossBorder c)
    {
        switch (c)
        {
            case CrossBorder.Left:
				transform.position += new Vector3(1, 0, 0);
                break;
            case CrossBorder.Right:
		 		transform.position += new Vector3(-1, 0, 0);
                break;
            case CrossBorder.Up:
                transform.position += new Vector3(0, 0, -1);
                break;
            case CrossBorder.Down:
                transform.position += new Vector3(0, 0, 1);
                break;
            default: break;
        }
    }

	public void RotateOutOfScreen()
	{
		Vector3 pos = transform.position;
		
		// status goes start, line, circle. Start aims at the point CircleMoveStartRadius to the
		// right of m_CircleCenter. Line walks there and lands exactly on it in its last frame.
		// Circle then orbits m_CircleCenter.
		if(status == "start")
		{
			float deltx = m_CircleCenter.x + CircleMoveStartRadius - pos.x;
			float delty = m_CircleCenter.z - pos.z;
			
			float dist = Mathf.Sqrt(deltx*deltx + delty*delty);
			localSpeed.x = deltx/dist*CircleMoveStartSpeed;
			localSpeed.z = delty/dist*CircleMoveStartSpeed;
			// This equals dist divided by CircleMoveStartSpeed. Example: 3 units at speed 6 gives
			// 0.5 s.
			timeMove = deltx/localSpeed.x;
			
			status = "line";
		}
		else if(status == "line")
		{
			if(timeMove > Time.deltaTime)
			{
				pos.x += localSpeed.x*Time.deltaTime;
				pos.z += localSpeed.z*Time.deltaTime;
			}
			else
			{
				pos.x += localSpeed.x*timeMove;
				pos.z += localSpeed.z*timeMove;
				
				status = "circle";
			}
			timeMove -= Time.deltaTime; 
			
			transform.position = pos;
		}
		else if(status == "circle")
		{
			// The step is minus (arc length over circumference) times pi, which is half of arc
			// over radius, and the angle keeps decreasing. Example: speed 2π, radius 1, dt 0.1
			// gives -0.1π.
			speedAngle = -(CircleMoveStartSpeed*Time.deltaTime/(2.0f*Mathf.PI*CircleMoveStartRadius))*Mathf.PI;
			m_AngleCircle += speedAngle;
			
			pos.x = m_CircleCenter.x + CircleMoveStartRadius * Mathf.Cos(m_AngleCircle);
			pos.z = m_CircleCenter.z + CircleMoveStartRadius * Mathf.Sin(m_AngleCircle);
			
			transform.position = pos;
		}
		
		// Both radius and speed grow by deltaTime on every call, so the orbit spirals outward and
		// speeds up.
		CircleMoveStartRadius += Time.deltaTime;
		CircleMoveStartSpeed += Time.deltaTime;

        //escape if reach borders
        if (IsReachedBorder() != CrossBorder.Normal)
        {
            this.enabled = false;
			IsCirleMove = false;
            this.GetComponent<PropsControl>().GetDestroy();
        }

	}
	
	/// <summary>
	/// Counts _shader_time down and toggles the renderer each time it runs out, alternating
	/// interval seconds shown and interval seconds hidden.
	/// </summary>
	public void shaderProp()
	{
		if(render.enabled)
		{
			_shader_time -= Time.deltaTime;
			if(_shader_time <= 0)
			{
				//如果当前是显示，那么转变为隐藏状态
				_shader_time = interval;
				render.enabled = false;
			}
		}
		else
		{
			_shader_time -= Time.deltaTime;
			if(_shader_time <= 0)
			{
				//如果当前是隐藏，那么转变为显示状态
				_shader_time = interval;
				render.enabled = true;
			}
		}
	}
}
