/*
 * Keeps a registry of head-top UI objects for battle monsters, keyed by GameObject instance id,
 * and places each one over its monster on the canvas. Initialize must run before any position
 * update, because it stores the cameras, canvas root and canvas size that the projection uses.
 * Attach registers an object, and OnBindEntity, SetHpScale and OnReset then adjust its hp, shield
 * and background bars. The update methods project a monster's world position into canvas-local
 * coordinates. When the grid cache is on, projected points are memoized per grid, baseId and
 * thousandth-unit position, and every method passes its result through the shared static vector2.
 */
using System.Collections.Generic;
using Game.Bussiness;
using Game.Logic;
using UnityEngine;

/// <summary>
/// 怪物头顶数值容器
/// </summary>
public class MonsterEntityTopContainer
{
    /// <summary>
    /// 对应ID的名字容器
    /// </summary>
    private static Dictionary<int, MonsterEntityTopContainerElement> dicContainer = new Dictionary<int, MonsterEntityTopContainerElement>();

    /// <summary>
    /// 格子根据id和坐标存储位置
    /// </summary>
    private static Dictionary<int, Dictionary<long, Vector2>>[] aryGridPos = null;

    /// <summary>
    /// Scratch values shared by all calls. Each method fills one through a set helper and reads it
    /// back at once, so a value only holds until the next call.
    /// </summary>
    private static Vector3 vector3_1 = Vector3.zero;
    private static Vector3 vector3_2 = Vector3.zero;
    private static Vector2 vector2 = Vector2.zero;
    private static Color color = new Color();
    private static Quaternion quaternion = new Quaternion();


    private static void setVector2(float x, float y)
    {
        vector2.x = x;
        vector2.y = y;
    }
    private static void setVector3_1(float x, float y, float z)
    {
        vector3_1.x = x;
        vector3_1.y = y;
        vector3_1.z = z;
    }

    private static void setVector3_2(float x, float y, float z)
    {
        vector3_2.x = x;
        vector3_2.y = y;
        vector3_2.z = z;
    }

    private static void setColor(float r, float g, float b, float a)
    {
        color.r = r;
        color.g = g;
        color.b = b;
        color.a = a;
    }

    public static void setQuaternion(float x, float y, float z, float w)
    {
        quaternion.x = x;
        quaternion.y = y;
        quaternion.z = z;
        quaternion.w = w;
    }

    /// <summary>
    /// 添加
    /// </summary>
    public static int Attach(GameObject gameObject)
    {
        // The instance id is returned to the caller and passed back to every other method.
        // Dictionary.Add throws if the same object is attached twice.
        var id = gameObject.GetInstanceID();

        var transform = gameObject.transform;
        MonsterEntityTopContainerElement element = new MonsterEntityTopContainerElement();

        element.gameObject = gameObject;
        element.transform = transform;

        // hp_node, normal_hp_node and its three image children are dereferenced here, so a prefab
        // missing any of them fails during Attach. lbl_buff_overlay and merge_count may be absent,
        // since OnReset checks them before use.
        element.hpRoot = transform.Find("hp_node");
        element.normalHpNode = element.hpRoot.Find("normal_hp_node");
        element.transNormalHp = element.normalHpNode.Find("img_hp");
        element.transNormalShield = element.normalHpNode.Find("img_shield");
        element.transNormalBg = element.normalHpNode.Find("img_bg");
        element.desc = transform.Find("desc");
        element.lblBuffOverlay = transform.Find("lbl_buff_overlay");
        element.mergeCountNode = transform.Find("merge_count");
        dicContainer.Add(id, element);

        return id;
    }

    /// <summary>
    /// Registers an object with only its transform, leaving the hp and label children unset, so it
    /// suits objects that only need positioning by the update methods.
    /// </summary>
    public static int AttachObject(GameObject gameObject)
    {
        var id = gameObject.GetInstanceID();

        var transform = gameObject.transform;
        MonsterEntityTopContainerElement element = new MonsterEntityTopContainerElement();

        element.gameObject = gameObject;
        element.transform = transform;

        dicContainer.Add(id, element);

        return id;
    }
    public static void Initialize(Camera camera, int maxGridCount)
    {
        // Two-camera mode: the given camera renders the monsters and the context's UI camera
        // renders the canvas.
        Initialize(camera, maxGridCount, false);
    }

    private static GameContext ctx;
    private static Camera entityCamera;
    /// <summary> UI相机 </summary>
    private static Camera uiCamera;
    private static bool useGridCache = false;
    /// <summary> 只使用一个相机 </summary>
    private static bool singleCamera = false;
    private static RectTransform canvasRoot;

    private static Vector2 uiVector2 = Vector2.zero;
    private static Vector2 canvasRootSize = Vector2.zero;

    //初始化容量
    const int BaseIdCapacity = 20;
    const int PositionCapacity = 50;
    public static void Initialize(Camera camera, int maxGridCount, bool useSingleCamera)
    {
        ctx = GameContext.GetInstance();

        singleCamera = useSingleCamera;
        // In single-camera mode one camera serves both roles, and projection uses the viewport
        // formula in GetWorldPointToRect instead of the screen-point path.
        if(useSingleCamera)
            uiCamera = camera;
        else
            uiCamera = ctx.UICamera;
        entityCamera = camera;

        canvasRoot = ctx.CanvasContainer.GetComponent<RectTransform>();

        // The cache is allocated only if SetUseGridCache(true) ran before this call, and only
        // once, so a later call with another maxGridCount keeps the first array. The entityGrid
        // values passed to the update methods must not exceed its length.
        if (useGridCache && aryGridPos == null)
        {
            aryGridPos = new Dictionary<int, Dictionary<long, Vector2>>[maxGridCount];
            for (int i = 0; i < maxGridCount; i++)
            {
                aryGridPos[i] = new Dictionary<int, Dictionary<long, Vector2>>(BaseIdCapacity);
            }
        }

        // The canvas size is read once here, so later canvas size changes are not seen until
        // Initialize runs again.
        canvasRootSize = canvasRoot.sizeDelta;
    }

    private static void GetWorldPointToRect(Vector3 pos, out Vector2 uiPos)
    {
        var viewportPoint = uiCamera.WorldToViewportPoint(pos);
        Vector2 viewportPointConvert = viewportPoint;
        // This centers viewport coordinates and scales them by the canvas size. For example,
        // viewport x 0.75 on a 1920-wide canvas gives (0.75 - 0.5) * 1920 = 480, and viewport 0.5
        // maps to 0.
        uiVector2.x = (viewportPointConvert.x - 0.5f) * canvasRootSize.x;
        uiVector2.y = (viewportPointConvert.y - 0.5f) * canvasRootSize.y;
        uiPos = uiVector2;
    }

    /// <summary>
    /// 重置数据
    /// </summary>
    public static void ResetData()
    {
        // Empties every grid's cache but keeps the array and its per-grid dictionaries allocated.
        if (useGridCache && aryGridPos != null)
        {
            for (int i = 0; i < aryGridPos.Length; i++)
            {
                aryGridPos[i].Clear();
            }
        }
    }
    /// <summary>
    /// 绑定并重置怪物实体
    /// </summary>
    public static void OnBindEntity(int instanceId, float maxScale, float offsetX, float offsetY)
    {
        MonsterEntityTopContainerElement element;
        if (!dicContainer.TryGetValue(instanceId, out element)) return;
        element.normalHpNode.SetSmartActive(true);
        // Resets the bar layout. The container is scaled to 0.6 by 0.9, hp and background go to
        // full maxScale, and the shield collapses to zero width. All three bars move to x =
        // offsetX - 38, with z values 3, 4 and 5.
        element.normalHpNode.SetLocalScale(0.6f, 0.9f, 1);
        element.transNormalHp.SetLocalScale(maxScale, maxScale, 1);
        element.transNormalShield.SetLocalScale(0, maxScale, 1);
        element.transNormalBg.SetLocalScale(maxScale, maxScale, 1);
        element.transNormalHp.SetLocalPosition(-38 + offsetX, offsetY, 3);
        element.transNormalShield.SetLocalPosition(-38 + offsetX, offsetY, 4);
        element.transNormalBg.SetLocalPosition(-38 + offsetX, offsetY, 5);

    }
    /// <summary>
    /// 绑定并重置怪物实体
    /// </summary>
    public static void OnBindBossEntity(int instanceId)
    {
        MonsterEntityTopContainerElement element;
        if (!dicContainer.TryGetValue(instanceId, out element)) return;

        element.normalHpNode.SetSmartActive(true);
    }

    /// <summary>
    /// 设置血条比例
    /// </summary>
    public static void SetHpScale(int instanceId, float hpScaleX, float scaleY, float shieldScaleX)
    {
        MonsterEntityTopContainerElement element;
        if (!dicContainer.TryGetValue(instanceId, out element)) return;

        // Both bars share scaleY, while hpScaleX and shieldScaleX set their widths independently
        // of each other.
        element.transNormalHp.SetLocalScale(hpScaleX, scaleY, 1);
        element.transNormalShield.SetLocalScale(shieldScaleX, scaleY, 1);
    }

    #region 更新怪物位置
    /// <summary>
    /// 计算怪物及UI的位置
    /// </summary>
    /// <param name="entity">怪物实体</param>
    /// <param name="uiOffsetY">位置补偿</param>
    public static void UpdateEntityAndUI(BattleNpcEntity entity, int topViewInstanceId, int baseId, int entityGrid, long position, float uiOffsetY, bool isUIOverturn, int groupIndex)
    {
        int x;
        int y;
        int z;
        // Unpacks the long into three integer coordinates in thousandths of a unit, then delegates
        // to the integer overload.
        PrimitivesUtils.ConverVector3(position, out x, out y, out z);
        UpdateEntityAndUI(entity, topViewInstanceId, baseId, entityGrid, x, y, z, uiOffsetY, isUIOverturn, groupIndex);
    }

    public static void UpdateEntityAndUI(BattleNpcEntity entity, int topViewInstanceId, int baseId, int entityGrid, int x, int y, int z, float uiOffsetY, bool isUIOverturn, int groupIndex)
    {
        if (entity == null) return;
        MonsterEntityTopContainerElement element;
        if (!dicContainer.TryGetValue(topViewInstanceId, out element)) return;

        // Integer coordinates are in thousandths, so x 1500 becomes local x 1.5.
        setVector3_1(x * 0.001f, y * 0.001f, z * 0.001f);
        entity.transform.localPosition = vector3_1;
        entity.SetModelOffset(groupIndex, x, z);
        if (useGridCache)
        {
            // Grids are 1-based: grid 1, and any value below it, share slot 0.
            int grid = Mathf.Max(entityGrid - 1, 0);
            var dicGrid = aryGridPos[grid];
            Dictionary<long, Vector2> dicEntity = null;

            if (!dicGrid.TryGetValue(baseId, out dicEntity))
            {
                dicEntity = new Dictionary<long, Vector2>(PositionCapacity);
                dicGrid.Add(baseId, dicEntity);
            }

            // Packs the integer position into one cache key, with x scaled by 10^14 and y by 10^9.
            // For example, x = 2, y = 0, z = 5 gives 200000000000005.
            long entityPositionLong = 100000000000000L * x + 1000000000L * y + z;

            // On a hit, TryGetValue writes the cached point straight into vector2 and no
            // projection happens. On a miss it zeroes vector2, and the branch below projects the
            // point, stores it and sets vector2.
            if (!dicEntity.TryGetValue(entityPositionLong, out vector2))
            {
                Vector3 pos = entity.transform.position;
                // When isUIOverturn is set, world x is negated before projection, so 3.2 is
                // projected as -3.2.
                if(isUIOverturn) pos.x *= -1;
                Vector2 posUI;
                if(singleCamera)
                    GetWorldPointToRect(pos, out posUI);
                else
                {
                    // Dual-camera path: world to screen pixels through the entity camera, then
                    // screen to canvasRoot local coordinates through the UI camera.
                    var screenPos = entityCamera.WorldToScreenPoint(pos);
                    RectTransformUtility.ScreenPointToLocalPointInRectangle(
                        canvasRoot, screenPos, uiCamera, out posUI);
                }
                dicEntity.Add(entityPositionLong, posUI);
                setVector2(posUI.x, posUI.y);
            }
        }
        else
        {
            Vector3 pos = entity.transform.position;
            if (isUIOverturn) pos.x *= -1;
            Vector2 posUI;
            if (singleCamera)
                GetWorldPointToRect(pos, out posUI);
            else
            {
                var screenPos = entityCamera.WorldToScreenPoint(pos);

                RectTransformUtility.ScreenPointToLocalPointInRectangle(
                    canvasRoot, screenPos, uiCamera, out posUI);
            }
            setVector2(posUI.x, posUI.y);
        }

        // The vertical offset is added to the copy in vector2 after the cache lookup. Cached
        // points therefore stay offset-free and can be shared by calls with different offsets.
        vector2.y += uiOffsetY;
        element.transform.localPosition = vector2;
    }

    public static void UpdateEntityUI(BattleNpcEntity entity, int topViewInstanceId, int baseId, int entityGrid, float uiOffsetY, bool isUIOverturn)
    {
        // Unlike UpdateEntityAndUI, this does not move the monster; it reads the monster's current
        // position and only places the UI.
        if (entity == null || !entity.isValid) return;
        MonsterEntityTopContainerElement element;
        if (!dicContainer.TryGetValue(topViewInstanceId, out element))
        {
            return;
        }

        // Unity's overloaded null check catches a destroyed transform here. The error is logged
        // only when DebugUtils.IS_DEBUG is set.
        if (entity.transform == null)
        {
            if(DebugUtils.IS_DEBUG)
                PrintUtils.LogErrorFormat("怪物[entityId:{0}]已销毁，不能再访问了[本Log只在Debug时出现，可以无视]", entity.entityData.id);
            return;
        }

        if (useGridCache)
        {
            Vector3 pos = entity.transform.localPosition;
            // Rebuilds the thousandth-unit integers from the local position, the inverse of the
            // 0.001 scale in UpdateEntityAndUI, so both methods hit the same cache entries. Local
            // x 2.5 becomes 2500.
            var x = (int)System.Math.Round(pos.x * 1000);
            var y = (int)System.Math.Round(pos.y * 1000);
            var z = (int)System.Math.Round(pos.z * 1000);

            int grid = Mathf.Max(entityGrid - 1, 0);
            var dicGrid = aryGridPos[grid];
            Dictionary<long, Vector2> dicEntity = null;

            if (!dicGrid.TryGetValue(baseId, out dicEntity))
            {
                dicEntity = new Dictionary<long, Vector2>(PositionCapacity);
                dicGrid.Add(baseId, dicEntity);
            }

            long entityPositionLong = 100000000000000L * x + 1000000000L * y + z;

            if (!dicEntity.TryGetValue(entityPositionLong, out vector2))
            {
                Vector3 pos1 = entity.transform.position;
                if (isUIOverturn) pos1.x *= -1;
                Vector2 posUI;
                if (singleCamera)
                    GetWorldPointToRect(pos1, out posUI);
                else
                {
                    var screenPos = entityCamera.WorldToScreenPoint(pos1);
                    RectTransformUtility.ScreenPointToLocalPointInRectangle(
                        canvasRoot, screenPos, uiCamera, out posUI);
                }
                dicEntity.Add(entityPositionLong, posUI);
                setVector2(posUI.x, posUI.y);
            }
        }
        else
        {
            Vector3 pos = entity.transform.position;
            if (isUIOverturn) pos.x *= -1;
            Vector2 posUI;
            if (singleCamera)
                GetWorldPointToRect(pos, out posUI);
            else
            {
                var screenPos = entityCamera.WorldToScreenPoint(pos);

                RectTransformUtility.ScreenPointToLocalPointInRectangle(
                    canvasRoot, screenPos, uiCamera, out posUI);
            }
            setVector2(posUI.x, posUI.y);
        }

        vector2.y += uiOffsetY;
        element.transform.localPosition = vector2;
    }
    #endregion

    /// <summary>
    /// 获取怪物位置
    /// </summary>
    public static void GetEntityUIPos(BattleNpcEntity entity, int baseId, int entityGrid, bool isUIOverturn, out float uiX, out float uiY)
    {
        // A null entity yields (0, 0).
        if (entity == null)
        {
            uiX = 0;
            uiY = 0;
            return;
        }

        // Uses the same cache and projection as UpdateEntityUI, but the result goes to the out
        // parameters, without any y offset, instead of to a UI transform.
        if (useGridCache)
        {
            Vector3 pos = entity.transform.localPosition;
            var x = (int)System.Math.Round(pos.x * 1000);
            var y = (int)System.Math.Round(pos.y * 1000);
            var z = (int)System.Math.Round(pos.z * 1000);

            int grid = Mathf.Max(entityGrid - 1, 0);
            var dicGrid = aryGridPos[grid];
            Dictionary<long, Vector2> dicEntity = null;

            if (!dicGrid.TryGetValue(baseId, out dicEntity))
            {
                dicEntity = new Dictionary<long, Vector2>(PositionCapacity);
                dicGrid.Add(baseId, dicEntity);
            }

            long entityPositionLong = 100000000000000L * x + 1000000000L * y + z;

            if (!dicEntity.TryGetValue(entityPositionLong, out vector2))
            {
                Vector3 pos1 = entity.transform.position;
                if (isUIOverturn) pos1.x *= -1;
                Vector2 posUI;
                if (singleCamera)
                    GetWorldPointToRect(pos1, out posUI);
                else
                {
                    var screenPos = entityCamera.WorldToScreenPoint(pos1);
                    RectTransformUtility.ScreenPointToLocalPointInRectangle(
                        canvasRoot, screenPos, uiCamera, out posUI);
                }
                dicEntity.Add(entityPositionLong, posUI);
                setVector2(posUI.x, posUI.y);
            }
        }
        else
        {
            Vector3 pos = entity.transform.position;
            if (isUIOverturn) pos.x *= -1;
            Vector2 posUI;
            if (singleCamera)
                GetWorldPointToRect(pos, out posUI);
            else
            {
                var screenPos = entityCamera.WorldToScreenPoint(pos);

                RectTransformUtility.ScreenPointToLocalPointInRectangle(
                    canvasRoot, screenPos, uiCamera, out posUI);
            }
            setVector2(posUI.x, posUI.y);
        }

        uiX = vector2.x;
        uiY = vector2.y;
    }

    /// <summary>
    /// The update methods read this flag on every call, but the cache is only allocated by a later
    /// Initialize.
    /// </summary>
    public static void SetUseGridCache(bool flag)
    {
        useGridCache = flag;
    }

    /// <summary>
    /// 清空指定的数据
    /// </summary>
    public static void Clear(int instanceId)
    {
        MonsterEntityTopContainerElement element;
        // Removes the element and resets it; an unknown id is ignored.
        if (!dicContainer.Remove(instanceId, out element)) return;
        element.Reset();
    }
    /// <summary>
    /// 重置怪物实体到对象池
    /// </summary>
    public static void OnReset(int instanceId, float maxScale)
    {
        MonsterEntityTopContainerElement element;
        if (!dicContainer.TryGetValue(instanceId, out element)) return;
        // Hides the whole hp root and returns both bars to their bound scales, with the shield
        // collapsed, ready for reuse. The two optional labels are hidden only when the prefab has
        // them.
        element.hpRoot.SetSmartActive(false);
        element.transNormalHp.SetLocalScale(maxScale, maxScale, 1);
        element.transNormalShield.SetLocalScale(0, maxScale, 1);

        element.desc.SetSmartActive(false);
        if (element.lblBuffOverlay != null)
            element.lblBuffOverlay.SetSmartActive(false);

        if (element.mergeCountNode != null)
            element.mergeCountNode.SetSmartActive(false);
    }

    /// <summary>
    /// 调试用
    /// </summary>
    public static string Dump()
    {
        var builder = new System.Text.StringBuilder();

        if (aryGridPos != null)
        {
            // Totals the coordinates across every grid and baseId; nothing is printed when the
            // cache was never allocated.
            int ret = 0;
            //需要考虑多组的情况
            builder.AppendFormat("共{0}个格子", aryGridPos.Length);
            builder.AppendLine();
            for (int i = 0; i < aryGridPos.GetLength(0); i++)
            {
                foreach (var item in aryGridPos[i])
                {
                    builder.AppendFormat("\tgroupIndex{0},格子[{1}]里共有{2}个坐标", 1, i + 1, item.Value.Count);
                    builder.AppendLine();
                    ret += item.Value.Count;
                }
            }
            builder.AppendFormat("共{0}个坐标", ret);
        }

        return builder.ToString();
    }

    //引用的时候 记得重置数据
    public static void ClearAll()
    {
        // Resets each element before dropping it. The grid cache is not touched here; ResetData
        // clears it separately.
        foreach (var item in dicContainer)
        {
            item.Value.Reset();
        }
        dicContainer.Clear();
    }
}
