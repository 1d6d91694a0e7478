/*
 * Scrolls a chain of background blocks along world Z at a fraction of the scene camera's speed. It
 * spawns the next block ahead and destroys blocks that have fallen below the screen. BgBlocks is
 * the configured sequence, and CurrentBgBlocks is a growing queue of spawned entries:
 * CurrentLastNum marks the oldest live block and CurrentBlockNum the newest. Start must run first
 * to spawn entry 0. Each Update then moves the live blocks, appends at most one block when the
 * newest block's far edge reaches the screen, and retires at most one old block. Setting the
 * static stop halts scrolling for every instance.
 */
using UnityEngine;
using System.Collections.Generic;//添加了一个命名空间用于声明List<T>

//背景滚动信息脚本
public class BackGroundUpdate : MonoBehaviour
{
    //开始位置
    public Vector3 StartPos;
    //背景地图信息列表
    public List<BackGroundBlock> BgBlocks = new List<BackGroundBlock>();

    //是否停止卷动
    public static bool stop = false;

    //地图信息块
    public List<BackGroundBlock> CurrentBgBlocks = new List<BackGroundBlock>();
    //地图速度比例
    public float SpeedFromCamera = 0.9f;

    //当前指向的下一个地图信息块
    public int CurrentBlockNum;
    //当前超出屏幕的地图，对应当前卷动队列中第一个
    public int CurrentLastNum;

    //地图信息块指向
    public int BlockNum;

    /// <summary>
    /// Fetched lazily on the first Update rather than in Start; its speed, scaled by
    /// SpeedFromCamera, becomes BgMoveSpeed.
    /// </summary>
    private CameraControl ScenceCamera;
    //地图当前速度
    private float BgMoveSpeed;
    //地图移动当前的最远点
    private float CurrentMaxZ;
    //地图移动当前的最近点
    private float CurrentMinZ;

    private Vector3 mPosition;
    // Use this for initialization
    void Awake()
    {
    }
    void Start()
    {
        // stop is static, so resetting it here re-enables scrolling that an earlier scene may have
        // stopped.
        stop = false;
        CurrentBgBlocks.Add(new BackGroundBlock());
        // The placeholder is replaced by the BgBlocks[0] object itself. Entry 0 and BgBlocks[0]
        // are therefore the same instance, and the Block assigned next is visible through both.
        CurrentBgBlocks[0] = BgBlocks[0];
        CurrentBgBlocks[0].Block = SystemControl.GetObject(BgBlocks[0].mapBlock, StartPos, transform.rotation);

        // Spawning the first block uses up one loop of the first entry; a count already at zero is
        // left at zero.
        if (BgBlocks[0].loopCount > 0)
            BgBlocks[0].loopCount--;
        //开始时，将起始地图Layer的Layer调整为Background
        CurrentBgBlocks[0].Block.layer = 16;
        //调整子物体Layer
        Transform[] tArray = CurrentBgBlocks[0].Block.GetComponentsInChildren<Transform>();
        foreach (Transform t in tArray)
        {
            // GetComponentsInChildren includes the root transform, so this loop also covers the
            // block itself.
            t.gameObject.layer = 16;
        }

        //复位
        CurrentBlockNum = 0;
        CurrentLastNum = 0;
        BlockNum = 0;
    }

    void Update()
    {
        // Checked before anything else, so a stopped background neither moves nor spawns nor
        // destroys blocks.
        if (stop)
            return;
        // Runs while BlockNum is a valid index; the last entry repeats once its loops are used up.
        if(BlockNum <= BgBlocks.Count - 1)
        {
            //获取摄像机
            if (ScenceCamera == null)
            {
                ScenceCamera = SystemControl.instance.CameraScence.gameObject.GetComponent<CameraControl>();
            }
            //确定移动速度
            BgMoveSpeed = ScenceCamera.speed * SpeedFromCamera;
            //开始卷动
            for (int i = 0; i < CurrentBgBlocks.Count; i++)
            {
                // Entries before CurrentLastNum have had their Block destroyed, so only entries
                // from CurrentLastNum on are moved; the list itself never shrinks.
                if (i >= CurrentLastNum)
                {
                    mPosition = CurrentBgBlocks[i].Block.transform.position;
                    // Example: a camera speed of 10 with SpeedFromCamera 0.9 at 0.02 s per frame
                    // moves each block 0.18 units along +Z.
                    mPosition.z += BgMoveSpeed * Time.deltaTime;
                    CurrentBgBlocks[i].Block.transform.position = mPosition;
                }
            }

            #region 卷动最远点在屏幕推入判定
            //判定是否超出屏幕范围，为什么要用超过屏幕去判定循环推出，因为本来用摄像机角度和位置得到的需要输出的那一段地图的高度
            //和用屏幕判定卷动产生的高度会有细微差距，这种差距会在前后摄像机卷动差距不大或各种卷动情况的重合导致Bug
            //因此采用更宽泛的方法if超过屏幕高度的半两倍，这样保证了不会重复

            //获取本次判定地图的位置
            Vector3 PosWordMax = CurrentBgBlocks[CurrentBlockNum].Block.transform.position + new Vector3(0, 0, CurrentBgBlocks[CurrentBlockNum].Height / 2);

            //获取本次判定地图在摄像机屏幕上的坐标
            CurrentMaxZ = SystemControl.instance.CameraScence.WorldToScreenPoint(PosWordMax).y;

            // Once the newest block's far edge (centre plus half its Height) is at or below the
            // top of the screen, one block is appended this frame. It is the next configured entry
            // if the current one has no loops left and is not the last; otherwise it is another
            // copy of the current entry, whose loopCount is lowered. The new centre sits half of
            // each height ahead, e.g. centre z 50 with heights 20 and 30 puts the next centre at
            // 75.
            if (CurrentMaxZ <= Screen.height)
            {
                //当前地图信息包的循环数用完时进入下一个地图信息包
                if (BgBlocks[BlockNum].loopCount <= 0 && BlockNum + 1 < BgBlocks.Count)
                {
                    //获取新地图块的位置
                    Vector3 newDBPos = CurrentBgBlocks[CurrentBlockNum].Block.transform.position + new Vector3(0, 0, CurrentBgBlocks[CurrentBlockNum].Height / 2 + BgBlocks[BlockNum + 1].Height / 2);
                    //新生成的地图会因为这个++而位于当前Drawing队列的末尾
                    CurrentBlockNum++;
                    //同上
                    BlockNum++;
                    //添加一个新地图信息块类
                    CurrentBgBlocks.Add(new BackGroundBlock());
                    //将之前判定超出屏幕的地图信息包复制到新的地图信息块类中
                    CopyBlock(CurrentBgBlocks[CurrentBlockNum], BgBlocks[BlockNum]);
                    //存储下来新生成的实体
                    CurrentBgBlocks[CurrentBlockNum].Block = SystemControl.GetObject(BgBlocks[BlockNum].mapBlock, newDBPos, transform.rotation);
                }
                else//末尾判定
                {
                    //获取新地图块的位置
                    Vector3 newDBPos = CurrentBgBlocks[CurrentBlockNum].Block.transform.position + new Vector3(0, 0, CurrentBgBlocks[CurrentBlockNum].Height / 2 + BgBlocks[BlockNum].Height / 2);
                    //新生成的地图会因为这个++而位于当前Drawing队列的末尾
                    CurrentBlockNum++;
                    //末尾不进入LIST所以不需要BlockNum++ 但是loopCout 需要自减操作
                    BgBlocks[BlockNum].loopCount--;
                    //添加一个新地图信息块类
                    CurrentBgBlocks.Add(new BackGroundBlock());
                    //将之前判定超出屏幕的地图信息包复制到新的地图信息块类中
                    CopyBlock(CurrentBgBlocks[CurrentBlockNum], BgBlocks[BlockNum]);
                    //存储下来新生成的实体
                    CurrentBgBlocks[CurrentBlockNum].Block = SystemControl.GetObject(BgBlocks[BlockNum].mapBlock, newDBPos, transform.rotation);
                }
            }
            #endregion

            #region 卷动最近点删除判定
            //判定是否超出摄像机的可视范围
            //判定当前最近地图的坐标点
            Vector3 posWordMin = CurrentBgBlocks[CurrentLastNum].Block.transform.position + new Vector3(0, 0, CurrentBgBlocks[CurrentLastNum].Height / 2);
            //给定屏幕最近地图所要在摄像机屏幕上获得的坐标位置
            CurrentMinZ = SystemControl.instance.CameraScence.WorldToScreenPoint(posWordMin).y;

            // The oldest live block is destroyed once its far edge is 300 pixels below the bottom
            // of the screen. Only one block is retired per frame; its list entry stays and
            // CurrentLastNum simply moves past it.
            if (CurrentMinZ <= -300)
            {
                //删除切去队列之前几位的信息块实体
                SystemControl.DestroyObject(CurrentBgBlocks[CurrentLastNum].Block);
                //之前几位末尾的编号+1
                CurrentLastNum++;
            }
            #endregion
        }
    }

    //复制器
    public void CopyBlock(BackGroundBlock m1, BackGroundBlock m2)
    {
        // Copies the prefab, height and loop count but not Block, so the caller must fill in the
        // freshly spawned instance afterwards.
        m1.mapBlock = m2.mapBlock;
        m1.Height = m2.Height;
        m1.loopCount = m2.loopCount;
    }
}
//储存当前背景块信息
[System.Serializable]
public class BackGroundBlock
{
    public GameObject mapBlock;//预制体
    /// <summary>
    /// Hidden from the Inspector because it is only filled at runtime with the spawned instance.
    /// </summary>
    [HideInInspector]
    public GameObject Block;//实例对象
    public float Height;//高
    /// <summary>
    /// Lowered as copies of this entry are spawned; at zero or below, Update moves on to the next
    /// entry if there is one.
    /// </summary>
    public int loopCount;//循环次数
}
