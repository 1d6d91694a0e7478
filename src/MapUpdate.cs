/*
 * Lays the map out as a chain of blocks along world Z and spawns the next configured block when
 * the newest one's far edge enters the screen. It destroys the oldest block once that block falls
 * well below the screen, and unlike BackGroundUpdate it moves no blocks itself. MapBlocks is
 * consumed through BlockNum; CurrentBlocks is a growing queue with CurrentLastNum as the oldest
 * live entry and CurrentBlockNum as the newest. Entries marked isloop repeat until their loopCount
 * runs out, and repeats lower SystemControl.instance.Distance. Awake publishes the instance, Start
 * spawns the first block, and Update runs the spawning and destroying.
 */
using UnityEngine;
using System.Collections.Generic;//添加了一个命名空间用于声明List<T>

//地图滚动信息块脚本
public class MapUpdate : MonoBehaviour
{
    //世界坐标开始位置 取决于宽度，别无所谓随便给
    public Vector3 StartPos;
    //地图信息列表
    public List<MapBlock> MapBlocks = new List<MapBlock>();
    //地图信息块
    public List<MapBlock> CurrentBlocks = new List<MapBlock>();



    //当前指向的下一个地图信息块
    public int CurrentBlockNum;
    //当前超出屏幕的地图，对应当前卷动队列中第一个
    public int CurrentLastNum;

    //地图信息块指向
    public int BlockNum;

    //是否处于重复绘画状态
    public bool isloop;

    public static MapUpdate Instance;
    //地图移动当前的最远点
    private float CurrentMaxZ;
    //地图移动当前的最近点
    private float CurrentMinZ;
    // Use this for initialization

    void Awake()
    {
        // Set in Awake so other scripts can reach the static Instance before any Start runs.
        Instance = this;
    }
    void Start()
    {
        CurrentBlocks.Add(new MapBlock());
        // Entry 0 becomes the MapBlocks[0] object itself, so changes made through either list
        // apply to both.
        CurrentBlocks[0] = MapBlocks[0];
        CurrentBlocks[0].Block = SystemControl.GetObject(MapBlocks[0].mapBlock, StartPos, transform.rotation);
        // Only a looping first entry uses up a loop at spawn, and because entry 0 is that same
        // object, this also lowers MapBlocks[0].loopCount.
        if (MapBlocks[0].isloop)
            CurrentBlocks[0].loopCount--;
        //开始时，将起始地图Layer的Layer调整为Background
        CurrentBlocks[0].Block.layer = 16;
        //调整子物体Layer
        Transform[] tArray = CurrentBlocks[0].Block.GetComponentsInChildren<Transform>();
        foreach (Transform t in tArray)
        {
            t.gameObject.layer = 16;
        }

        //复位
        CurrentBlockNum = 0;
        CurrentLastNum = 0;
        BlockNum = 0;
    }

    // Update is called once per frame
    void Update()
    {
        // Work continues only while BlockNum is below the last index. Once the lookahead below
        // moves BlockNum onto the last entry, no further blocks are spawned or destroyed.
        if (BlockNum < MapBlocks.Count - 1)
        {
            //判定是否超出屏幕范围，为什么要用超过屏幕去判定循环推出，因为本来用摄像机角度和位置得到的需要输出的那一段地图的高度
            //和用屏幕判定卷动产生的高度会有细微差距，这种差距会在前后摄像机卷动差距不大或各种卷动情况的重合导致Bug
            //因此采用更宽泛的方法if超过屏幕高度的半两倍，这样保证了不会重复

            //获取本次判定地图的位置
            Vector3 PosWordMax = CurrentBlocks[CurrentBlockNum].Block.transform.position + new Vector3(0, 0, CurrentBlocks[CurrentBlockNum].Height / 2);

            //获取本次判定地图在摄像机屏幕上的坐标
            CurrentMaxZ = SystemControl.instance.CameraScence.WorldToScreenPoint(PosWordMax).y;

            // The same far-edge test as in BackGroundUpdate decides when to append. The branches
            // below handle a non-looping newest entry, a looping one with no loops left, and a
            // looping one still repeating.
            if (CurrentMaxZ <= Screen.height)
            {
                //刚进入生成这一轴对地图的判定
                if (!CurrentBlocks[CurrentBlockNum].isloop)
                {
                    //获取将要推出屏幕的地图块的位置
                    Vector3 newDBPos = CurrentBlocks[CurrentBlockNum].Block.transform.position + new Vector3(0, 0, CurrentBlocks[CurrentBlockNum].Height / 2 + MapBlocks[BlockNum + 1].Height / 2);
                    // The new centre is placed half the current height plus half the next height
                    // ahead, so the two blocks meet edge to edge.
                    CurrentBlockNum++;
                    BlockNum++;
                    // Entering a looping entry counts as its first use.
                    if (MapBlocks[BlockNum].isloop)
                        MapBlocks[BlockNum].loopCount -= 1;
                    //添加一个新地图信息块类
                    CurrentBlocks.Add(new MapBlock());
                    //将之前判定超出屏幕的地图信息包复制到新的地图信息块类中
                    CopyBlock(CurrentBlocks[CurrentBlockNum], MapBlocks[BlockNum]);
                    //存储下来新生成的实体
                    CurrentBlocks[CurrentBlockNum].Block = SystemControl.GetObject(MapBlocks[BlockNum].mapBlock, newDBPos, transform.rotation);
                    // When the block just spawned is the second-last entry, the last entry is
                    // spawned straight after it in the same frame, because Update stops working
                    // once BlockNum reaches the last index.
                    if (BlockNum == MapBlocks.Count - 2)
                    {
                        //获取将要推出屏幕的地图块的位置
                        Vector3 newDBPos1 = CurrentBlocks[CurrentBlockNum].Block.transform.position + new Vector3(0, 0, CurrentBlocks[CurrentBlockNum].Height / 2 + MapBlocks[BlockNum + 1].Height / 2);
                        CurrentBlockNum++;
                        BlockNum++;
                        if (MapBlocks[BlockNum].isloop)
                            MapBlocks[BlockNum].loopCount -= 1;
                        //添加一个新地图信息块类
                        CurrentBlocks.Add(new MapBlock());
                        //将之前判定超出屏幕的地图信息包复制到新的地图信息块类中
                        CopyBlock(CurrentBlocks[CurrentBlockNum], MapBlocks[BlockNum]);
                        //存储下来新生成的实体
                        CurrentBlocks[CurrentBlockNum].Block = SystemControl.GetObject(MapBlocks[BlockNum].mapBlock, newDBPos1, transform.rotation);
                    }
                    //当开始出现末尾块时，因为不在进入MapBlocks中
                    //会引起判定部分截出重复的地图，因此在对末尾生成一次，以保证击杀的要求
                }
                //末尾
                else if (CurrentBlocks[CurrentBlockNum].isloop && CurrentBlocks[CurrentBlockNum].loopCount <= 0)
                {
                    isloop = false;
                    // Reached only when the newest copy of a looping entry has no loops left;
                    // BlockNum + 1 is a valid index here because of the guard at the top of
                    // Update.
                    Vector3 newDBPos = CurrentBlocks[CurrentBlockNum].Block.transform.position + new Vector3(0, 0, CurrentBlocks[CurrentBlockNum].Height / 2 + MapBlocks[BlockNum + 1].Height / 2);
                    CurrentBlockNum++;
                    BlockNum++;
                    if (MapBlocks[BlockNum].isloop)
                        MapBlocks[BlockNum].loopCount -= 1;
                    //添加一个新地图信息块类
                    CurrentBlocks.Add(new MapBlock());
                    //将之前判定超出屏幕的地图信息包复制到新的地图信息块类中
                    CopyBlock(CurrentBlocks[CurrentBlockNum], MapBlocks[BlockNum]);
                    //存储下来新生成的实体
                    CurrentBlocks[CurrentBlockNum].Block = SystemControl.GetObject(MapBlocks[BlockNum].mapBlock, newDBPos, transform.rotation);
                    if (BlockNum == MapBlocks.Count - 2)
                    {
                        //获取将要推出屏幕的地图块的位置
                        Vector3 nDBPos1 = CurrentBlocks[CurrentBlockNum].Block.transform.position + new Vector3(0, 0, CurrentBlocks[CurrentBlockNum].Height / 2 + MapBlocks[BlockNum + 1].Height / 2);
                        CurrentBlockNum++;
                        BlockNum++;
                        if (MapBlocks[BlockNum].isloop)
                            MapBlocks[BlockNum].loopCount -= 1;
                        //添加一个新地图信息块类
                        CurrentBlocks.Add(new MapBlock());
                        //将之前判定超出屏幕的地图信息包复制到新的地图信息块类中
                        CopyBlock(CurrentBlocks[CurrentBlockNum], MapBlocks[BlockNum]);
                        //存储下来新生成的实体
                        CurrentBlocks[CurrentBlockNum].Block = SystemControl.GetObject(MapBlocks[BlockNum].mapBlock, nDBPos1, transform.rotation);
                    }
                }
                //开始下一轴的循环
                else
                {
                    // Reached when the newest entry loops and still has loops left, so another
                    // copy of the same configured entry is appended. Example: a looping entry with
                    // loopCount 3 is spawned once on entry (count 2), then twice here (count 1,
                    // then 0). The copy at 0 sends the next check to the branch above, giving
                    // three copies in all.
                    isloop = true;
                    Vector3 newDBPos = CurrentBlocks[CurrentBlockNum].Block.transform.position + new Vector3(0, 0, CurrentBlocks[CurrentBlockNum].Height / 2 + MapBlocks[BlockNum].Height / 2);
                    //为什么需要在循环内控制BlockNum++
                    //这个改动虽然是弃用上图才能正确进入循环，但是却引起了很多问题，才会成为这样，真是很纠结的结果
                    //原本与实际能预见的计算有一定的差距，会导致那个过早的死亡边界情况地图重复，因此在末尾两地图块时强制进入吧
                    //这样实际那些转轴地图误差还是存在，但是强制后末尾不会在出问题 然而下一边界地图的转轴就直接没法入住了，需要在此和其他处理
                    if (!CurrentBlocks[CurrentBlockNum].isloop)
                    {
                        BlockNum++;
                    }
                    else
                    {
                        //引起距离减少问题
                        SystemControl.instance.Distance -= MapBlocks[BlockNum].Height;
                    }
                    // The decrement below is written to the configured entry before it is copied,
                    // so the new copy carries the reduced count that the next check reads.
                    CurrentBlockNum++;

                    //进入新的轴更新减1
                    MapBlocks[BlockNum].loopCount -= 1;

                    //添加一个新地图信息块类
                    CurrentBlocks.Add(new MapBlock());
                    //将之前判定超出屏幕的地图信息包复制到新的地图信息块类中
                    CopyBlock(CurrentBlocks[CurrentBlockNum], MapBlocks[BlockNum]);
                    //存储下来新生成的实体
                    CurrentBlocks[CurrentBlockNum].Block = SystemControl.GetObject(MapBlocks[BlockNum].mapBlock, newDBPos, transform.rotation);
                }
            }


            //判定是否超出摄像机的可视范围
            if (CurrentLastNum == CurrentBlockNum)
            {
                // When the oldest live block is also the newest, the far-edge screen position
                // computed above is reused instead of projecting again.
                CurrentMinZ = CurrentMaxZ;
            }
            else
            {
                //判定当前最近地图的坐标点
                Vector3 posWordMin = CurrentBlocks[CurrentLastNum].Block.transform.position + new Vector3(0, 0, CurrentBlocks[CurrentLastNum].Height / 2);
                //给定屏幕最近地图所要在摄像机屏幕上获得的坐标位置
                CurrentMinZ = SystemControl.instance.CameraScence.WorldToScreenPoint(posWordMin).y;
            }
            //当这个世界坐标在摄像机屏幕上的位置已经低至屏幕以下...
            if (CurrentMinZ <= -300)
            {
                //删除切去队列之前几位的信息块实体
                SystemControl.DestroyObject(CurrentBlocks[CurrentLastNum].Block);
                //之前几位末尾的编号+1
                CurrentLastNum++;
            }
        }
    }

    //复制器
    public void CopyBlock(MapBlock m1, MapBlock m2)
    {
        // Copies configuration only, leaving Block for the caller to fill with a fresh instance.
        m1.mapBlock = m2.mapBlock;
        m1.Height = m2.Height;
        m1.isloop = m2.isloop;
        m1.loopCount = m2.loopCount;
    }
}
//储存当前地图块的信息
[System.Serializable]
public class MapBlock
{
    public GameObject mapBlock;//预制体
    /// <summary>
    /// Unlike BackGroundBlock, this field is shown in the Inspector; at runtime it holds the
    /// spawned instance.
    /// </summary>
    public GameObject Block;//实例对象
    public float Height;//高
    /// <summary>
    /// When set, Update keeps appending copies of this entry until the newest copy's loopCount is
    /// zero or less.
    /// </summary>
    public bool isloop;//循环判定
    public int loopCount;//循环次数
}
