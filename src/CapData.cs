/*
 * Builds eighteen lookup tables, each mapping the same thirteen string keys to a CapPlacement
 * holding a position, a uniform scale and a z-axis rotation. GetInstance creates a GameObject
 * carrying this component on first use. Unity runs Awake during AddComponent, so every table is
 * already filled when GetInstance returns. Awake fills the tables through Add, which nudges each
 * position slightly along negative z and turns each angle into a rotation vector. Nothing in this
 * class changes the tables after Awake, so callers read them as fixed data, first by table and
 * then by key.
 */
using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// Being a MonoBehaviour lets it live on a GameObject and receive Unity's Awake callback, which is
/// where the tables are built. The tables belong to each component instance, not to the class.
/// </summary>
public class CapData : MonoBehaviour
{
    /// <summary>
    /// Set only by GetInstance. A CapData added to a scene any other way is not stored here, so
    /// GetInstance would still build its own instance.
    /// </summary>
    private static CapData _Instance;
    /// <summary>
    /// Creates the shared instance lazily. The null test uses Unity's overloaded equality, so a
    /// destroyed instance also counts as null, and a fresh GameObject with freshly filled tables
    /// replaces it.
    /// </summary>
    public static CapData GetInstance()
    {
        if (_Instance==null)
        {
            // AddComponent on a newly created, active GameObject runs Awake before returning, so
            // all eighteen tables are complete by the time the reference is stored and returned.
            _Instance = new GameObject("CapData").AddComponent<CapData>();
        }
        return _Instance;
    }
    /// <summary>
    /// Awake fills each TransData table with the same thirteen keys. Reading a key outside that set
    /// with the indexer throws KeyNotFoundException, while TryGetValue returns false instead. Field
    /// initializers give every component instance its own empty dictionaries before Awake runs.
    /// </summary>
    public Dictionary<string, CapPlacement> TransData1 = new Dictionary<string, CapPlacement>();
    public Dictionary<string, CapPlacement> TransData2 = new Dictionary<string, CapPlacement>();
    public Dictionary<string, CapPlacement> TransData3 = new Dictionary<string, CapPlacement>();
    public Dictionary<string, CapPlacement> TransData4 = new Dictionary<string, CapPlacement>();
    public Dictionary<string, CapPlacement> TransData5 = new Dictionary<string, CapPlacement>();
    public Dictionary<string, CapPlacement> TransData6 = new Dictionary<string, CapPlacement>();
    public Dictionary<string, CapPlacement> TransData7 = new Dictionary<string, CapPlacement>();
    public Dictionary<string, CapPlacement> TransData8 = new Dictionary<string, CapPlacement>();
    public Dictionary<string, CapPlacement> TransData9 = new Dictionary<string, CapPlacement>();
    public Dictionary<string, CapPlacement> TransData10 = new Dictionary<string, CapPlacement>();
    public Dictionary<string, CapPlacement> TransData11 = new Dictionary<string, CapPlacement>();
    public Dictionary<string, CapPlacement> TransData12 = new Dictionary<string, CapPlacement>();
    public Dictionary<string, CapPlacement> TransData13 = new Dictionary<string, CapPlacement>();
    public Dictionary<string, CapPlacement> TransData14 = new Dictionary<string, CapPlacement>();
    public Dictionary<string, CapPlacement> TransData15 = new Dictionary<string, CapPlacement>();
    public Dictionary<string, CapPlacement> TransData16 = new Dictionary<string, CapPlacement>();
    public Dictionary<string, CapPlacement> TransData17 = new Dictionary<string, CapPlacement>();
    public Dictionary<string, CapPlacement> TransData18 = new Dictionary<string, CapPlacement>();
    /// <summary>
    /// Runs once per component instance, and each region fills one table through Add. Add uses
    /// Dictionary.Add, so a key repeated within a region would throw ArgumentException and stop
    /// Awake there, leaving that table and every later one partly or wholly empty.
    /// </summary>
    private void Awake()
    {
        #region 1
        // The two-argument Vector3 constructor leaves z at 0, so after Add every position here has
        // z equal to -0.000001. Vector3.one * 1f is the same as Vector3.one.
        Add(TransData1, "houzi", new Vector3(-0.02f, 0.55f), Vector3.one * 1f);
        Add(TransData1, "gou", new Vector3(-0.05f, 0.72f), Vector3.one * 1f);
        Add(TransData1, "cjl", new Vector3(-0.03f, 0.26f), Vector3.one * 0.8f);
        Add(TransData1, "dx", new Vector3(-0.05f, 0.67f), Vector3.one * 1f);
        // The fifth argument is the angle about the z axis, and entries without it get 0. In this
        // table only huli has an angle, -24.7, and that value recurs in most tables. TransData8,
        // 13, 14 and 15 give huli no angle, and TransData17 uses -21.27.
        Add(TransData1, "huli", new Vector3(-0.14f, -0.25f), Vector3.one * 0.7f, -24.7f);
        Add(TransData1, "ls", new Vector3(-0.02f, 0.27f), Vector3.one * 0.8f);
        Add(TransData1, "lu", new Vector3(0.05f, 0.32f), Vector3.one * 0.9f);
        Add(TransData1, "hm", new Vector3(0.02f, 0.72f), Vector3.one);
        Add(TransData1, "mao", new Vector3(0.02f, 0.59f), Vector3.one * 1f);
        Add(TransData1, "niao", new Vector3(-0.03f, 0.5f), Vector3.one);
        Add(TransData1, "shizi", new Vector3(0.01f, 0.55f), Vector3.one * 1f);
        Add(TransData1, "tuzi", new Vector3(0.04f, -0.02f), Vector3.one * 1f);
        Add(TransData1, "zhu", new Vector3(-0.06f, 0.57f), Vector3.one * 1f);
        #endregion
        #region 1
        // Most entries in TransData2 are TransData1's with y raised by 0.1, for example houzi from
        // 0.55 to 0.65 and tuzi from -0.02 to 0.08. ls and mao are the exceptions: both take a
        // different x, and ls keeps its y of 0.27.
        Add(TransData2, "houzi", new Vector3(-0.02f, 0.65f), Vector3.one * 1f);
        Add(TransData2, "gou", new Vector3(-0.05f, 0.82f), Vector3.one * 1f);
        Add(TransData2, "cjl", new Vector3(-0.03f, 0.36f), Vector3.one * 0.8f);
        Add(TransData2, "dx", new Vector3(-0.05f, 0.77f), Vector3.one * 1f);
        Add(TransData2, "huli", new Vector3(-0.14f, -0.15f), Vector3.one * 0.7f, -24.7f);
        Add(TransData2, "ls", new Vector3(-0.36f, 0.27f), Vector3.one * 0.8f);
        Add(TransData2, "lu", new Vector3(0.05f, 0.42f), Vector3.one * 0.9f);
        Add(TransData2, "hm", new Vector3(0.02f, 0.82f), Vector3.one);
        Add(TransData2, "mao", new Vector3(-0.3f, 0.69f), Vector3.one * 1f);
        Add(TransData2, "niao", new Vector3(-0.03f, 0.6f), Vector3.one);
        Add(TransData2, "shizi", new Vector3(0.01f, 0.65f), Vector3.one * 1f);
        Add(TransData2, "tuzi", new Vector3(0.04f, 0.08f), Vector3.one * 1f);
        Add(TransData2, "zhu", new Vector3(-0.06f, 0.67f), Vector3.one * 1f);
        #endregion
        #region 1
        // TransData3 matches TransData1 except for two keys: ls sits at (-0.00, 0.40), and mao's x
        // is -0.3 instead of 0.02.
        Add(TransData3, "houzi", new Vector3(-0.02f, 0.55f), Vector3.one * 1f);
        Add(TransData3, "gou", new Vector3(-0.05f, 0.72f), Vector3.one * 1f);
        Add(TransData3, "cjl", new Vector3(-0.03f, 0.26f), Vector3.one * 0.8f);
        Add(TransData3, "dx", new Vector3(-0.05f, 0.67f), Vector3.one * 1f);
        Add(TransData3, "huli", new Vector3(-0.14f, -0.25f), Vector3.one * 0.7f, -24.7f);
        Add(TransData3, "ls", new Vector3(-0.00f, 0.40f), Vector3.one * 0.8f);
        Add(TransData3, "lu", new Vector3(0.05f, 0.32f), Vector3.one * 0.9f);
        Add(TransData3, "hm", new Vector3(0.02f, 0.72f), Vector3.one);
        Add(TransData3, "mao", new Vector3(-0.3f, 0.59f), Vector3.one * 1f);
        Add(TransData3, "niao", new Vector3(-0.03f, 0.5f), Vector3.one);
        Add(TransData3, "shizi", new Vector3(0.01f, 0.55f), Vector3.one * 1f);
        Add(TransData3, "tuzi", new Vector3(0.04f, -0.02f), Vector3.one * 1f);
        Add(TransData3, "zhu", new Vector3(-0.06f, 0.57f), Vector3.one * 1f);
        #endregion
        #region 1
        // TransData4 repeats TransData2 entry for entry, and TransData6 and TransData7 below do
        // the same. Editing one of these tables does not carry over to the others.
        Add(TransData4, "houzi", new Vector3(-0.02f, 0.65f), Vector3.one * 1f);
        Add(TransData4, "gou", new Vector3(-0.05f, 0.82f), Vector3.one * 1f);
        Add(TransData4, "cjl", new Vector3(-0.03f, 0.36f), Vector3.one * 0.8f);
        Add(TransData4, "dx", new Vector3(-0.05f, 0.77f), Vector3.one * 1f);
        Add(TransData4, "huli", new Vector3(-0.14f, -0.15f), Vector3.one * 0.7f, -24.7f);
        Add(TransData4, "ls", new Vector3(-0.36f, 0.27f), Vector3.one * 0.8f);
        Add(TransData4, "lu", new Vector3(0.05f, 0.42f), Vector3.one * 0.9f);
        Add(TransData4, "hm", new Vector3(0.02f, 0.82f), Vector3.one);
        Add(TransData4, "mao", new Vector3(-0.3f, 0.69f), Vector3.one * 1f);
        Add(TransData4, "niao", new Vector3(-0.03f, 0.6f), Vector3.one);
        Add(TransData4, "shizi", new Vector3(0.01f, 0.65f), Vector3.one * 1f);
        Add(TransData4, "tuzi", new Vector3(0.04f, 0.08f), Vector3.one * 1f);
        Add(TransData4, "zhu", new Vector3(-0.06f, 0.67f), Vector3.one * 1f);
        #endregion
        #region 1
        // TransData5 differs from TransData2 only in mao, which is placed at (0.09, 0.80).
        Add(TransData5, "houzi", new Vector3(-0.02f, 0.65f), Vector3.one * 1f);
        Add(TransData5, "gou", new Vector3(-0.05f, 0.82f), Vector3.one * 1f);
        Add(TransData5, "cjl", new Vector3(-0.03f, 0.36f), Vector3.one * 0.8f);
        Add(TransData5, "dx", new Vector3(-0.05f, 0.77f), Vector3.one * 1f);
        Add(TransData5, "huli", new Vector3(-0.14f, -0.15f), Vector3.one * 0.7f, -24.7f);
        Add(TransData5, "ls", new Vector3(-0.36f, 0.27f), Vector3.one * 0.8f);
        Add(TransData5, "lu", new Vector3(0.05f, 0.42f), Vector3.one * 0.9f);
        Add(TransData5, "hm", new Vector3(0.02f, 0.82f), Vector3.one);
        Add(TransData5, "mao", new Vector3(0.09f, 0.80f), Vector3.one * 1f);
        Add(TransData5, "niao", new Vector3(-0.03f, 0.6f), Vector3.one);
        Add(TransData5, "shizi", new Vector3(0.01f, 0.65f), Vector3.one * 1f);
        Add(TransData5, "tuzi", new Vector3(0.04f, 0.08f), Vector3.one * 1f);
        Add(TransData5, "zhu", new Vector3(-0.06f, 0.67f), Vector3.one * 1f);
        #endregion
        #region 1
        Add(TransData6, "houzi", new Vector3(-0.02f, 0.65f), Vector3.one * 1f);
        Add(TransData6, "gou", new Vector3(-0.05f, 0.82f), Vector3.one * 1f);
        Add(TransData6, "cjl", new Vector3(-0.03f, 0.36f), Vector3.one * 0.8f);
        Add(TransData6, "dx", new Vector3(-0.05f, 0.77f), Vector3.one * 1f);
        Add(TransData6, "huli", new Vector3(-0.14f, -0.15f), Vector3.one * 0.7f, -24.7f);
        Add(TransData6, "ls", new Vector3(-0.36f, 0.27f), Vector3.one * 0.8f);
        Add(TransData6, "lu", new Vector3(0.05f, 0.42f), Vector3.one * 0.9f);
        Add(TransData6, "hm", new Vector3(0.02f, 0.82f), Vector3.one);
        Add(TransData6, "mao", new Vector3(-0.3f, 0.69f), Vector3.one * 1f);
        Add(TransData6, "niao", new Vector3(-0.03f, 0.6f), Vector3.one);
        Add(TransData6, "shizi", new Vector3(0.01f, 0.65f), Vector3.one * 1f);
        Add(TransData6, "tuzi", new Vector3(0.04f, 0.08f), Vector3.one * 1f);
        Add(TransData6, "zhu", new Vector3(-0.06f, 0.67f), Vector3.one * 1f);
        #endregion
        #region 1
        Add(TransData7, "houzi", new Vector3(-0.02f, 0.65f), Vector3.one * 1f);
        Add(TransData7, "gou", new Vector3(-0.05f, 0.82f), Vector3.one * 1f);
        Add(TransData7, "cjl", new Vector3(-0.03f, 0.36f), Vector3.one * 0.8f);
        Add(TransData7, "dx", new Vector3(-0.05f, 0.77f), Vector3.one * 1f);
        Add(TransData7, "huli", new Vector3(-0.14f, -0.15f), Vector3.one * 0.7f, -24.7f);
        Add(TransData7, "ls", new Vector3(-0.36f, 0.27f), Vector3.one * 0.8f);
        Add(TransData7, "lu", new Vector3(0.05f, 0.42f), Vector3.one * 0.9f);
        Add(TransData7, "hm", new Vector3(0.02f, 0.82f), Vector3.one);
        Add(TransData7, "mao", new Vector3(-0.3f, 0.69f), Vector3.one * 1f);
        Add(TransData7, "niao", new Vector3(-0.03f, 0.6f), Vector3.one);
        Add(TransData7, "shizi", new Vector3(0.01f, 0.65f), Vector3.one * 1f);
        Add(TransData7, "tuzi", new Vector3(0.04f, 0.08f), Vector3.one * 1f);
        Add(TransData7, "zhu", new Vector3(-0.06f, 0.67f), Vector3.one * 1f);
        #endregion
        #region 1
        // This table builds positions from Vector3.zero and multiples of Vector3.up instead of
        // explicit x and y. Vector3.up * 0.1f is (0, 0.1, 0), so every entry except huli and tuzi
        // sits at x = 0, and after Add their z is still -0.000001.
        Add(TransData8, "houzi", Vector3.zero, Vector3.one * 1f);
        Add(TransData8, "gou", Vector3.up * 0.1f, Vector3.one * 1f);
        // Vector3.up * -0.13f gives (0, -0.13, 0), a point below the origin, and cjl is scaled to
        // 0.65 on all axes.
        Add(TransData8, "cjl", Vector3.up * -0.13f, Vector3.one * 0.65f);
        Add(TransData8, "dx", Vector3.up * 0.1f, Vector3.one * 1f);
        // huli gets no rotation argument here, so its stored rotation is Vector3.zero, and its
        // scale is 0.65 on all three axes.
        Add(TransData8, "huli", new Vector3(-0.45f, -0.57f), Vector3.one * 0.65f);
        Add(TransData8, "ls", Vector3.zero, Vector3.one * 0.8f);
        Add(TransData8, "lu", Vector3.up * -0.16f, Vector3.one * 0.8f);
        Add(TransData8, "hm", Vector3.up * 0.34f, Vector3.one * 0.8f);
        Add(TransData8, "mao", Vector3.zero, Vector3.one * 1f);
        Add(TransData8, "niao", Vector3.up * -0.16f, Vector3.one * 0.9f);
        Add(TransData8, "shizi", Vector3.zero, Vector3.one * 1f);
        Add(TransData8, "tuzi", new Vector3(0.1f, -0.65f), Vector3.one * 1f);
        Add(TransData8, "zhu", Vector3.zero, Vector3.one * 1f);
        #endregion
        #region 1
        // For every key but ls, TransData9 is TransData2 shifted by +0.1 in x, for example gou
        // from -0.05 to 0.05 and mao from -0.3 to -0.2. The y values match TransData2 except for
        // ls, which is placed at (0.1, 0.41).
        Add(TransData9, "houzi", new Vector3(0.08f, 0.65f), Vector3.one * 1f);
        Add(TransData9, "gou", new Vector3(0.05f, 0.82f), Vector3.one * 1f);
        Add(TransData9, "cjl", new Vector3(0.07f, 0.36f), Vector3.one * 0.8f);
        Add(TransData9, "dx", new Vector3(0.05f, 0.77f), Vector3.one * 1f);
        Add(TransData9, "huli", new Vector3(-0.04f, -0.15f), Vector3.one * 0.7f, -24.7f);
        Add(TransData9, "ls", new Vector3(0.1f, 0.41f), Vector3.one * 0.8f);
        Add(TransData9, "lu", new Vector3(0.15f, 0.42f), Vector3.one * 0.9f);
        Add(TransData9, "hm", new Vector3(0.12f, 0.82f), Vector3.one);
        Add(TransData9, "mao", new Vector3(-0.2f, 0.69f), Vector3.one * 1f);
        Add(TransData9, "niao", new Vector3(0.07f, 0.6f), Vector3.one);
        Add(TransData9, "shizi", new Vector3(0.11f, 0.65f), Vector3.one * 1f);
        Add(TransData9, "tuzi", new Vector3(0.14f, 0.08f), Vector3.one * 1f);
        Add(TransData9, "zhu", new Vector3(0.04f, 0.67f), Vector3.one * 1f);
        #endregion
        #region 6-9
        // Compared with TransData1, every key except ls is 0.27 higher in y, for example houzi
        // from 0.55 to 0.82 and huli from -0.25 to 0.02. ls rises by 0.15, and ls and mao also
        // take different x values.
        Add(TransData10, "houzi", new Vector3(-0.02f, 0.82f), Vector3.one * 1f);
        Add(TransData10, "gou", new Vector3(-0.05f, 0.99f), Vector3.one * 1f);
        Add(TransData10, "cjl", new Vector3(-0.03f, 0.53f), Vector3.one * 0.8f);
        Add(TransData10, "dx", new Vector3(-0.05f, 0.94f), Vector3.one * 1f);
        Add(TransData10, "huli", new Vector3(-0.14f, 0.02f), Vector3.one * 0.7f, -24.7f);
        Add(TransData10, "ls", new Vector3(-0.04f, 0.42f), Vector3.one * 0.8f);
        Add(TransData10, "lu", new Vector3(0.05f, 0.59f), Vector3.one * 0.9f);
        Add(TransData10, "hm", new Vector3(0.02f, 0.99f), Vector3.one);
        Add(TransData10, "mao", new Vector3(-0.3f, 0.86f), Vector3.one * 1f);
        Add(TransData10, "niao", new Vector3(-0.03f, 0.77f), Vector3.one);
        Add(TransData10, "shizi", new Vector3(0.01f, 0.82f), Vector3.one * 1f);
        Add(TransData10, "tuzi", new Vector3(0.04f, 0.25f), Vector3.one * 1f);
        Add(TransData10, "zhu", new Vector3(-0.06f, 0.84f), Vector3.one * 1f);
        #endregion
        #region 
        // Most TransData10 values rise another 0.1 in y here, but gou, hm and niao keep
        // TransData10's y. ls and mao also move in x, and ls rises 0.12 rather than 0.1.
        Add(TransData11, "houzi", new Vector3(-0.02f, 0.92f), Vector3.one * 1f);
        Add(TransData11, "gou", new Vector3(-0.05f, 0.99f), Vector3.one * 1f);
        Add(TransData11, "cjl", new Vector3(-0.03f, 0.63f), Vector3.one * 0.8f);
        Add(TransData11, "dx", new Vector3(-0.05f, 1.04f), Vector3.one * 1f);
        Add(TransData11, "huli", new Vector3(-0.14f, 0.12f), Vector3.one * 0.7f, -24.7f);
        Add(TransData11, "ls", new Vector3(-0.36f, 0.54f), Vector3.one * 0.8f);
        Add(TransData11, "lu", new Vector3(0.05f, 0.69f), Vector3.one * 0.9f);
        Add(TransData11, "hm", new Vector3(0.02f, 0.99f), Vector3.one);
        Add(TransData11, "mao", new Vector3(0.02f, 0.96f), Vector3.one * 1f);
        Add(TransData11, "niao", new Vector3(-0.03f, 0.77f), Vector3.one);
        Add(TransData11, "shizi", new Vector3(0.01f, 0.92f), Vector3.one * 1f);
        Add(TransData11, "tuzi", new Vector3(0.04f, 0.35f), Vector3.one * 1f);
        Add(TransData11, "zhu", new Vector3(-0.06f, 0.94f), Vector3.one * 1f);
        #endregion
        #region h1
        // Scales in this table go above the largest value of 1 used in the tables before it: gou
        // and dx use 1.043 and hm uses 1.14. huli is at scale 1 and keeps the -24.7 angle.
        Add(TransData12, "houzi", new Vector3(-0.2f, 0.64f), Vector3.one * 1f);
        Add(TransData12, "gou", new Vector3(-0.21f, 0.79f), Vector3.one * 1.043f);
        Add(TransData12, "cjl", new Vector3(-0.17f, 0.34f), Vector3.one * 0.9f);
        Add(TransData12, "dx", new Vector3(-0.14f, 0.67f), Vector3.one * 1.043f);
        Add(TransData12, "huli", new Vector3(-0.36f, -0.1f), Vector3.one * 1f, -24.7f);
        Add(TransData12, "ls", new Vector3(-0.19f, 0.32f), Vector3.one * 1f);
        Add(TransData12, "lu", new Vector3(-0.12f, 0.46f), Vector3.one * 0.8f);
        Add(TransData12, "hm", new Vector3(-0.19f, 0.75f), Vector3.one * 1.14f);
        Add(TransData12, "mao", new Vector3(-0.15f, 0.65f), Vector3.one * 1f);
        Add(TransData12, "niao", new Vector3(-0.18f, 0.52f), Vector3.one * 0.9f);
        Add(TransData12, "shizi", new Vector3(-0.22f, 0.56f), Vector3.one * 1f);
        Add(TransData12, "tuzi", new Vector3(-0.06f, 0.09f), Vector3.one * 1f);
        Add(TransData12, "zhu", new Vector3(-0.1699896f, 0.63f), Vector3.one * 1f);
        #endregion
        #region h2
        // TransData13 and TransData15 hold the same values entry for entry, and neither gives huli
        // a rotation.
        Add(TransData13, "houzi", new Vector3(-0.42f, 0.67f), Vector3.one * 1f);
        Add(TransData13, "gou", new Vector3(-0.39f, 0.82f), Vector3.one * 1f);
        Add(TransData13, "cjl", new Vector3(-0.25f, 0.40f), Vector3.one * 1f);
        Add(TransData13, "dx", new Vector3(-0.52f, 0.75f), Vector3.one * 1f);
        Add(TransData13, "huli", new Vector3(-0.68f, 0.1f), Vector3.one * 0.8f);
        Add(TransData13, "ls", new Vector3(-0.36f, 0.44f), Vector3.one * 0.8f);
        Add(TransData13, "lu", new Vector3(-0.31f, 0.64f), Vector3.one * 1f);
        Add(TransData13, "hm", new Vector3(-0.33f, 0.92f), Vector3.one * 1f);
        Add(TransData13, "mao", new Vector3(-0.42f, 0.72f), Vector3.one * 1f);
        Add(TransData13, "niao", new Vector3(-0.45f, 0.58f), Vector3.one * 1f);
        Add(TransData13, "shizi", new Vector3(-0.42f, 0.62f), Vector3.one * 1f);
        Add(TransData13, "tuzi", new Vector3(-0.22f, 0.06f), Vector3.one * 1f);
        Add(TransData13, "zhu", new Vector3(-0.32f, 0.65f), Vector3.one * 1f);
        #endregion
        #region h3
        // Compared with TransData13, TransData14 keeps every y value and raises x by 0.23 for most
        // keys, for example gou from -0.39 to -0.16. houzi moves only 0.08, and cjl moves 0.02
        // while shrinking from scale 1 to 0.6.
        Add(TransData14, "houzi", new Vector3(-0.34f, 0.67f), Vector3.one * 1f);
        Add(TransData14, "gou", new Vector3(-0.16f, 0.82f), Vector3.one * 1f);
        Add(TransData14, "cjl", new Vector3(-0.23f, 0.40f), Vector3.one * 0.6f);
        Add(TransData14, "dx", new Vector3(-0.29f, 0.75f), Vector3.one * 1f);
        Add(TransData14, "huli", new Vector3(-0.45f, 0.1f), Vector3.one * 0.8f);
        Add(TransData14, "ls", new Vector3(-0.13f, 0.44f), Vector3.one * 0.8f);
        Add(TransData14, "lu", new Vector3(-0.08f, 0.64f), Vector3.one * 1f);
        Add(TransData14, "hm", new Vector3(-0.10f, 0.92f), Vector3.one * 1f);
        Add(TransData14, "mao", new Vector3(-0.19f, 0.72f), Vector3.one * 1f);
        Add(TransData14, "niao", new Vector3(-0.22f, 0.58f), Vector3.one * 1f);
        Add(TransData14, "shizi", new Vector3(-0.19f, 0.62f), Vector3.one * 1f);
        Add(TransData14, "tuzi", new Vector3(0.01f, 0.06f), Vector3.one * 1f);
        Add(TransData14, "zhu", new Vector3(-0.09f, 0.65f), Vector3.one * 1f);
        #endregion
        #region h4
        Add(TransData15, "houzi", new Vector3(-0.42f, 0.67f), Vector3.one * 1f);
        Add(TransData15, "gou", new Vector3(-0.39f, 0.82f), Vector3.one * 1f);
        Add(TransData15, "cjl", new Vector3(-0.25f, 0.40f), Vector3.one * 1f);
        Add(TransData15, "dx", new Vector3(-0.52f, 0.75f), Vector3.one * 1f);
        Add(TransData15, "huli", new Vector3(-0.68f, 0.1f), Vector3.one * 0.8f);
        Add(TransData15, "ls", new Vector3(-0.36f, 0.44f), Vector3.one * 0.8f);
        Add(TransData15, "lu", new Vector3(-0.31f, 0.64f), Vector3.one * 1f);
        Add(TransData15, "hm", new Vector3(-0.33f, 0.92f), Vector3.one * 1f);
        Add(TransData15, "mao", new Vector3(-0.42f, 0.72f), Vector3.one * 1f);
        Add(TransData15, "niao", new Vector3(-0.45f, 0.58f), Vector3.one * 1f);
        Add(TransData15, "shizi", new Vector3(-0.42f, 0.62f), Vector3.one * 1f);
        Add(TransData15, "tuzi", new Vector3(-0.22f, 0.06f), Vector3.one * 1f);
        Add(TransData15, "zhu", new Vector3(-0.32f, 0.65f), Vector3.one * 1f);
        #endregion
        #region h5
        // TransData16 matches TransData10 except for ls at (-0.00, 0.44) and mao at (-0.00, 0.86).
        Add(TransData16, "houzi", new Vector3(-0.02f, 0.82f), Vector3.one * 1f);
        Add(TransData16, "gou", new Vector3(-0.05f, 0.99f), Vector3.one * 1f);
        Add(TransData16, "cjl", new Vector3(-0.03f, 0.53f), Vector3.one * 0.8f);
        Add(TransData16, "dx", new Vector3(-0.05f, 0.94f), Vector3.one * 1f);
        Add(TransData16, "huli", new Vector3(-0.14f, 0.02f), Vector3.one * 0.7f, -24.7f);
        Add(TransData16, "ls", new Vector3(-0.00f, 0.44f), Vector3.one * 0.8f);
        Add(TransData16, "lu", new Vector3(0.05f, 0.59f), Vector3.one * 0.9f);
        Add(TransData16, "hm", new Vector3(0.02f, 0.99f), Vector3.one);
        Add(TransData16, "mao", new Vector3(-0.00f, 0.86f), Vector3.one * 1f);
        Add(TransData16, "niao", new Vector3(-0.03f, 0.77f), Vector3.one);
        Add(TransData16, "shizi", new Vector3(0.01f, 0.82f), Vector3.one * 1f);
        Add(TransData16, "tuzi", new Vector3(0.04f, 0.25f), Vector3.one * 1f);
        Add(TransData16, "zhu", new Vector3(-0.06f, 0.84f), Vector3.one * 1f);
        #endregion
        #region h6
        // Every key here uses scale 0.925 except lu and hm, which keep scale 1. huli's angle is
        // -21.27 rather than the -24.7 used in other tables.
        Add(TransData17, "houzi", new Vector3(-0.09f, 0.82f), Vector3.one * 0.925f);
        Add(TransData17, "gou", new Vector3(-0.03f, 1.01f), Vector3.one * 0.925f);
        Add(TransData17, "cjl", new Vector3(-0.01f, 0.63f), Vector3.one * 0.925f);
        Add(TransData17, "dx", new Vector3(0.02f, 0.96f), Vector3.one * 0.925f);
        Add(TransData17, "huli", new Vector3(-0.22f, 0.11f), Vector3.one * 0.925f, -21.27f);
        Add(TransData17, "ls", new Vector3(-0.04f, 0.61f), Vector3.one * 0.925f);
        Add(TransData17, "lu", new Vector3(-0.02f, 0.59f), Vector3.one);
        Add(TransData17, "hm", new Vector3(-0.01f, 0.97f), Vector3.one);
        Add(TransData17, "mao", new Vector3(0.01f, 0.91f), Vector3.one * 0.925f);
        Add(TransData17, "niao", new Vector3(-0.04f, 0.65f), Vector3.one * 0.925f);
        Add(TransData17, "shizi", new Vector3(-0.01f, 0.83f), Vector3.one * 0.925f);
        Add(TransData17, "tuzi", new Vector3(0.05f, 0.29f), Vector3.one * 0.925f);
        Add(TransData17, "zhu", new Vector3(0.02f, 0.85f), Vector3.one * 0.925f);
        #endregion
        #region h7
        // TransData18 repeats TransData2 except for mao, whose x is -0.0 instead of -0.3.
        Add(TransData18, "houzi", new Vector3(-0.02f, 0.65f), Vector3.one * 1f);
        Add(TransData18, "gou", new Vector3(-0.05f, 0.82f), Vector3.one * 1f);
        Add(TransData18, "cjl", new Vector3(-0.03f, 0.36f), Vector3.one * 0.8f);
        Add(TransData18, "dx", new Vector3(-0.05f, 0.77f), Vector3.one * 1f);
        Add(TransData18, "huli", new Vector3(-0.14f, -0.15f), Vector3.one * 0.7f, -24.7f);
        Add(TransData18, "ls", new Vector3(-0.36f, 0.27f), Vector3.one * 0.8f);
        Add(TransData18, "lu", new Vector3(0.05f, 0.42f), Vector3.one * 0.9f);
        Add(TransData18, "hm", new Vector3(0.02f, 0.82f), Vector3.one);
        Add(TransData18, "mao", new Vector3(-0.0f, 0.69f), Vector3.one * 1f);
        Add(TransData18, "niao", new Vector3(-0.03f, 0.6f), Vector3.one);
        Add(TransData18, "shizi", new Vector3(0.01f, 0.65f), Vector3.one * 1f);
        Add(TransData18, "tuzi", new Vector3(0.04f, 0.08f), Vector3.one * 1f);
        Add(TransData18, "zhu", new Vector3(-0.06f, 0.67f), Vector3.one * 1f);
        #endregion
    }
    /// <summary>
    /// Builds one CapPlacement and stores it under Key in the given table. Rotation defaults to 0,
    /// so a call that omits it stores a zero rotation vector.
    /// </summary>
    void Add(Dictionary<string, CapPlacement> dic, string Key, Vector3 pos, Vector3 Scale, float Rotation=0)
    {
        CapPlacement _Data = new CapPlacement();
        // Vector3.back is (0, 0, -1), so this subtracts 0.000001 from z and leaves x and y
        // unchanged. For example, (-0.02, 0.55, 0) is stored as (-0.02, 0.55, -0.000001). Every
        // entry in every table gets the same offset.
        _Data.pos = pos+Vector3.back * 0.000001f;
        _Data.Scale = Scale;
        // Vector3.forward is (0, 0, 1), so an angle of -24.7 becomes (0, 0, -24.7), a turn about
        // the z axis only.
        _Data.Rotation = Vector3.forward * Rotation;
        // Dictionary.Add throws ArgumentException if Key is already in dic, so each key can appear
        // at most once per table.
        dic.Add(Key, _Data);
    }
    /// <summary>
    /// Unity calls this every frame. Its body is empty, so the component does no per-frame work.
    /// </summary>
    void Update()
    {

    }


}
