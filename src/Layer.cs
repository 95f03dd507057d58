/*
 * Holds layer numbers as static ints and builds bit masks from them, so one mask can match several
 * layers.
 */
using UnityEngine;

/// <summary>
/// Laer由于Inspector中显示的数字是1，2，4等而不是真正表示的层级，可以看作是一个特殊的位掩码的描述
///  比如第1层的值是0000 0001,第2层的值是0000 0010，第4层是0000 0100
///  
/// GameObj.layer表示的只是一个层级数，如果要查看Mask可以用1<<GameObj.Layer来表示一个位掩码
///  GameObj.layer=1  表示 0000 0001
///  GameObj.layer=2 表示0000 0010
///  
/// 也只比较是需要用到这里定义的mask类型格式，可以把一些常用的组合直接定义成static变量
/// 
/// 关键是理解表示层的数字与真正mask的区别，以及Inspecotr中显示的数字所对应的位掩码值是多少
/// 
/// Inspecotr中显示的数字Shift的结果可以直接赋值给Layer
/// </summary>
public class Layer
{
	
	/// <summary>
	/// 层级数
	/// </summary>
	public static int ROAD = 9;
	public static int UI = 10;
	public static int BLOCK = 11;
	public static int WEAPON = 13;
	public static int DRIVER = 14;
	public static int SLOPE = 15;
	public static int OBSTACLE = 16;
    public static int BOSS = 17;
    public static int PROP = 18;
    public static int EQUIP = 19;
	
	/// <summary>
	/// 用于判断碰撞的mask，可以用一种简化的写法来表示的合成物
	/// </summary>
	public static int ObstacleLayer = 1 << OBSTACLE;
	/// <summary>
	/// Layer N becomes only bit N, e.g. ROAD 9 gives 1 &lt;&lt; 9 = 512; masks are computed once,
	/// so later changes to the number fields do not update them.
	/// </summary>
	public static int RoadLayer = 1 << ROAD;
	public static int SlopeLayer = 1 << SLOPE;
	public static int BlockLayer = 1 << BLOCK;
    /// <summary>
    /// OR merges masks: 512 | 32768 (SLOPE 15) gives 33280, matching either layer.
    /// </summary>
    public static int RoadSlopeLayer = RoadLayer | SlopeLayer;
	
	/// <summary>
	/// Adding BlockLayer 2048 gives 35328.
	/// </summary>
	public static int StandLayer = RoadLayer | SlopeLayer | BlockLayer;
	
}
