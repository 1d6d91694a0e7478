/*
 * Each trigger point registers itself with TriggerPointManager at start. When CreateEnemys is
 * called, it spawns Num enemies from a shared pool at IntervalTime intervals. Each spawned enemy
 * is configured from this point's health, dialogue, display time, movement paths and drop list,
 * with a raised drop count for one plane type. Tank spawns are positioned relative to the scene
 * camera and rebuild every path from that start, while other spawns use StartPos directly. The
 * gold prop prefabs are loaded on demand and cached in static fields until InitGold clears them.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class TriggerPoint : MonoBehaviour
{
    public string about;
    public Vector3 aboutScale;
    public GameObject Enemy;
    public bool EndLoop;
    public int Num;
    public float Distance;
    public bool IsTank;
    public float IntervalTime;
    public bool restoreHP;
    public float HealthPoint = 999;
    public float ShowTime;
    public Vector3 StartPos;
    public List<MovePath> MovePaths = new List<MovePath>();
    public List<Prop> propsList = new List<Prop>();
    [HideInInspector]
    public int LoopNum;//循环Switch 999意味着无限
    [HideInInspector]
    public int RemainNum;//生成数记录
    [HideInInspector]
    public bool Created;//以这个生成点的布尔值判定是否已经生成过敌人

    /// <summary>
    /// Static, so one pool lookup is shared by all trigger points; both Start and CreateEnemy fill
    /// it if it is still null.
    /// </summary>
    private static SpawnPool GamePool;

    private static PropsControl g1;

    private static PropsControl g5;

    private static string path_Gold1 = "Props/gold_1";

    private static string path_Gold5 = "Props/gold_5";

    private float time;
    private Vector3 pos;

    public void BackUp()
    {
    }
    /// <summary>
    /// Loads the prefab from Resources on first access and caches its PropsControl; after InitGold,
    /// the next access loads it again.
    /// </summary>
    public static PropsControl Gold_1
    {
        get
        {
            if (g1 == null)
            {
                g1 = ((GameObject)Resources.Load(path_Gold1, typeof(GameObject))).GetComponent<PropsControl>();
            }
           
            return g1;
        }
    }

    /// <summary>
    /// Same lazy load as Gold_1, for the five-gold prop.
    /// </summary>
    public static PropsControl Gold_5
    {
        get
        {
            if (g5 == null)
            {
                g5 = ((GameObject)Resources.Load(path_Gold5, typeof(GameObject))).GetComponent<PropsControl>();
            }

            return g5;
        }
    }

    /// <summary>
    /// Static fields outlive scene changes, so clearing them forces a fresh load on the next
    /// access.
    /// </summary>
    public static void InitGold()
    {
        g1 = null;
        g5 = null;
    }

    void Start()
    {
        Created = false;
        //初始化资源池
        if (GamePool == null)
        {
            GamePool = PoolManager.Pools["Pool"];
        }
        LoopNum = 999;
        // Registration happens in Start, so the manager only knows about this point once its Start
        // has run.
        TriggerPointManager.instance.points.Add(this);

    }
    //开始生成敌人的真正实现
    public void CreateEnemys()
    {
        //生成Enemy之前初始化记录点生成的敌人数与剩余需要生成的敌人数
        RemainNum = Num;
        // The first spawn comes 0.1 s after the call and then one every IntervalTime seconds,
        // until CreateEnemy cancels the repeat.
        InvokeRepeating("CreateEnemy", 0.1f, IntervalTime);
    }

    //单个敌人生成
    public void CreateEnemy()
    {
        PlayerAccounts.GetIntance().EncounterEnemys();

        //如果是坦克生成，采用路径+地图位置给出实际的敌人生成位置的专用注册算法
        //避免了在项目设计之初就设计绝对世界坐标点的弊端，能保证敌人处于地图预定位置
        if (IsTank)
        {
            //让当前生成点数值减去摄像机高度，然后把他加上当前场景的高度，但仍处于摄像机下大概生成一个与场景相适应的敌人
            pos = StartPos - Camera.main.transform.position + SystemControl.instance.CameraScence.transform.position;
            // pos shifts StartPos by the offset between the scene camera and the main camera.
            // Example: StartPos (0,0,40), main camera at (0,30,0) and scene camera at (0,30,100)
            // give (0,0,140). GetPath then rewrites each MovePath.path to start from there.
            GetPath(pos);
        }
        else
        {
            pos = StartPos;
        }
        //初始化资源池
        if (GamePool == null)
        {
            GamePool = PoolManager.Pools["Pool"];
        }
        //生成敌人
        GameObject go = GamePool.Spawn(Enemy.transform, pos, transform.rotation).gameObject;
        //真是小计了个聪明的机智，至少这次我没在SendOption里加if因为我觉得处理起来麻烦，就在构造里加了
        //将要初始化的部分改为获得的实体，而对于敌人工厂不进行改动，保证了频繁初始化才用生成工厂的稳定性
        EnemyControl enemy = go.GetComponent<EnemyControl>();
        //将生成的敌人加入数组名单，方便进行各种操作
        SystemControl.instance.Enemys.Add(enemy);
        //初始化每个敌人血量
        if (restoreHP)
        {
            // With restoreHP set, the enemy's own restoreHP value is used and this point's
            // HealthPoint is ignored.
            enemy.HealthPoint = enemy.restoreHP;
        }
        else
        {
            enemy.HealthPoint = HealthPoint;
        }
        enemy.Reset();
        //初始化对话
        enemy.about = about;
        enemy.aboutScale = aboutScale;
        //初始化显示时间
        enemy.ShowTime = ShowTime;
        //初始化敌人之前是否需要待定于循环
        enemy.EndLoop = EndLoop;

        enemy.isTank = IsTank;
        //初始化敌人的动作队列
        enemy.PathList.AddRange(MovePaths);

        enemy.propsList.AddRange(propsList);

        //皮肤二等级作用部分
        if (DataManager.GetInt("Key_CurrentPlaneType") == (int)PlayerData.PlaneType.SANDAN && enemy.propsList.Count > 1)
        {
            // The raised count goes on a copy, so this point's own entry keeps its count.
            Prop drop = enemy.propsList[1];
            enemy.propsList[1] = new Prop { props = drop.props, probability = drop.probability, maxCount = drop.maxCount };
            // Only levels 1 to 4 raise the count: by 1 at levels 1 and 2, and by 2 at levels 3 and
            // 4. A maxCount of zero stays zero; e.g. maxCount 3 at level 3 becomes 5.
            switch (PlaneLevelControl.Instance().SecondPlaneLevel)
            {
                case 1:
                    if (enemy.propsList[1].maxCount != 0)
                        enemy.propsList[1].maxCount += 1;//UFO子弹是爆炸子弹
                    break;
                case 2:
                    if (enemy.propsList[1].maxCount != 0)
                        enemy.propsList[1].maxCount += 1;
                    break;
                case 3:
                    if (enemy.propsList[1].maxCount != 0)
                        enemy.propsList[1].maxCount += 2;
                    break;
                case 4:
                    if (enemy.propsList[1].maxCount != 0)
                        enemy.propsList[1].maxCount += 2;
                    break;
            }
        }

        // Move is called last, after paths, drops and every other field have been set.
        enemy.Move();
        //Last操作
        //由于是重复生成，因此每生成一个就将剩余生成数减一
        RemainNum--;
        // CancelInvoke cancels every pending Invoke on this component. A Num of zero or less still
        // produces one enemy before the repeat stops.
        if (RemainNum <= 0)
        {
            //Cancel掉重复生成的SCRIPT
            CancelInvoke();
        }
    }

    /// <summary>
    /// Chains the paths from StartPos: each iTweenPath's nodes are shifted so that the first node
    /// sits on the current start, and the next path starts at the previous path's last node.
    /// Example: nodes (0,0,0) and (0,0,10) with StartPos (5,0,0) give (5,0,0) and (5,0,10), and the
    /// following path begins at (5,0,10).
    /// </summary>
    public void GetPath()//原为路径注册函数。route-move正确版本
    {
        iTweenPath[] tweenPaths = GetComponents<iTweenPath>();
        //获取一个敌人的移动路径数量
        int numMove = MovePaths.Count;

        //设置徙移点 原本就等于真正出现点
        Vector3 stp = StartPos;
        //注册该敌人所有移动路径
        for (int j = 0; j < numMove; j++)
        {
            //在一个地图生成敌人脚本上查找对应的路径
            Vector3[] path = null;
            foreach (iTweenPath p in tweenPaths)
            {
                // When several iTweenPath components share the name, the last match wins.
                if (MovePaths[j].pathName == p.pathName)
                {
                    path = p.nodes.ToArray();
                }
            }
            //获得当前路径节点数
            int numPath = path.Length;
            //根据路径节点数初始化储存路径的数组
            MovePaths[j].path = new Vector3[numPath];
            //复制节点坐标到储存数组中
            for (int i = 0; i < numPath; i++)
            {
                MovePaths[j].path[i] = stp + path[i] - path[0];
            }
            stp = MovePaths[j].path[numPath - 1];
        }
    }
    /// <summary>
    /// Same chaining as GetPath(), but starting from the given point; CreateEnemy passes the
    /// camera-adjusted tank position.
    /// </summary>
    public void GetPath(Vector3 stp)
    {
        iTweenPath[] tweenPaths = GetComponents<iTweenPath>();
        //获取一个敌人的移动路径数量
        int numMove = MovePaths.Count;

        //注册该敌人所有移动路径
        for (int j = 0; j < numMove; j++)
        {
            //在一个地图生成敌人脚本上查找对应的路径
            Vector3[] path = null;
            foreach (iTweenPath p in tweenPaths)
            {
                if (MovePaths[j].pathName == p.pathName)
                {
                    path = p.nodes.ToArray();
                }
            }
            //获得当前路径节点数
            int numPath = path.Length;
            //根据路径节点数初始化储存路径的数组
            MovePaths[j].path = new Vector3[numPath];
            //复制节点坐标到储存数组中
            for (int i = 0; i < numPath; i++)
            {
                MovePaths[j].path[i] = stp + path[i] - path[0];
            }
            stp = MovePaths[j].path[numPath - 1];
        }
    }
    //地图生成点编辑器绘图图标
    void OnDrawGizmos()
    {
        // Draws the icon at this point in the Scene view; Unity looks the file up in the project's
        // Gizmos folder.
        Gizmos.DrawIcon(transform.position, "iTweenIcon.tif");
    }
}

//路径注册类
[System.Serializable]
public class MovePath
{
    public string pathName;//路径名称
    public float AttackInvalidTime;//敌人的攻击判定时间

    public bool speedortime;//是否通过时间为参数判别建议true

    public float speed;//移动速度

    public float time;//移动时间
    //声明敌人移动的路径数组信息从iTween路径中获得
    public Vector3[] path;

    public bool hasStartRotation;//设置是否有出场初始旋转，true则已上设置为准，false则方向由路径决定
    public Vector3 StartRotation;//出场初始旋转角度
    public float RotationTime;//出场初始旋转耗时
    public Vector3 RotationSpeed;//摄像机自转速度
    public bool isLookAt;//判定是否有面朝方式
    public float LookTime;//设定朝向动作播放的时间
    public bool isLookFollow;//判定是否朝向播放路径曲线
    public float LookFollowTime;//设定朝向曲线方向的播放时间

    public iTween.EaseType easytype;//MOVE动作缓动
    public iTween.LoopType looptype;//指明当前移动的循环类型
    public bool orienttopath;//把物体方向永远朝向运动方向

    public BodyStatus status = BodyStatus.canBeHit;
    //开火器
    public List<FireEditor> firelist = new List<FireEditor>();
    public MovePath()
    {
    }

    public MovePath(string name)
    {
        pathName = name;
    }
    //用来作为Sort的条件,按照距离升序排列
    private static int CompareByDistance(TriggerPoint obj1, TriggerPoint obj2)
    {
        int ret = 0;
        // A null point sorts before a non-null one and two nulls compare equal; otherwise points
        // order by Distance ascending, with equal distances giving 0.
        if (obj1 == null && obj2 == null)
        {
            return 0;
        }
        else if (obj1 != null && obj2 == null)
        {
            return 1;
        }
        else if (obj1 == null && obj2 != null)
        {
            return -1;
        }
        else
        {
            if (obj1.Distance > obj2.Distance)
            {
                ret = 1;
            }
            else if (obj1.Distance < obj2.Distance)
            {
                ret = -1;
            }
        }
        return ret;
    }
}
/// <summary>
/// Per-weapon firing settings, edited in the Inspector and carried in each MovePath's firelist.
/// </summary>
[System.Serializable]
public class FireEditor
{
    //名字
    public string name = null;
    //是否开火
    public bool isfire = false;
    //是否跟随
    public bool fireFollow = false;
    //开火间隔
    public float fireIntervalTime;
    //旋转速度
    public float angleAvSpeed = 0f;
    //是否逆转
    public bool changeDirection = false;
    //降温后起始角度
    public float angleStart = 0f;
    //射线范围间隔
    public float distanceInterval = 0f;
    //开火开始时间
    public float fireStartTime = 0.10f;
    //开火结束
    public float fireEndTime = 15f;
    //开火持续时间
    public float fireTime = 5f;
    //单次开火转速
    public float angleSpeed = 150f;
    //开火射线角度范围
    public float angleInterval = 30f;
    //单次开火弹头数量
    public float fireCount = 3f;
    //弹头克隆间隔
    public float bulletIntervalTime = 0.2f;
    //弹头速度
    public float bulletSpeed = 15f;
    //弹头换行数量
    public float changeTime = 0.5f;
    //弹头指向
    public bool changeToPlayer = true;
    //弹头子弹物体
    public GameObject bullet = null;
    //弹头减速度
    public float bulletAvSpeed = 0.0f;
    //弹头是否减速
    public bool avByTime = false;
    //弹头减速时间
    public float bulletAvTime = 0;
    //是否射击后解除跟随
    public bool AimByTurn;
    //是否方向逆转
    public bool bulletChangeDirection;
    //逆转速度
    public float changeSpeed;
    //逆转转速
    public float changeAvSpeed;
    //逆转角度
    public float changeAngle;
}

/// <summary>
/// Serializable drop entry pairing a prop with a drop probability and a count.
/// </summary>
[System.Serializable]
public class PropsEditor
{
    //道具物体
    public PropsControl props;
    //掉落概率
    public float probability;
    //道具数量
    public int count;
}
