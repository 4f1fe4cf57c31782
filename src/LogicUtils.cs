/*
 * Static helpers, carrying the LuaInterface CustomLuaClass attribute, that game logic calls to
 * drive Unity objects. Positions, scales and rotations arrive packed in long values, which
 * PrimitivesUtils.ConverVector3 decodes into a shared scratch vector before it is written to a
 * transform. Other helpers instantiate or reuse pooled bound objects and return their named child
 * transforms through out parameters, set shadow, ice and brightness shader properties, and build
 * vertex-animated or Spine models from an int[] setting array. All helpers share the static
 * scratch vector, color and quaternion fields. Each call fills one of them and reads it back at
 * once, so the values never survive from one call to the next, and calls from more than one thread
 * would overwrite each other.
 */
using System;
using System.Globalization;
using System.Runtime.CompilerServices;
using DG.Tweening;
using DG.Tweening.Core;
using Game.Asset;
using Game.Bussiness;
using Game.Logic;
using Spine;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;
using LuaInterface;
using Object = UnityEngine.Object;

[CustomLuaClass]
public class LogicUtils
{
    static Camera entityCamera;
    static GameContext ctx;
    static RectTransform canvasRoot;
    /// <summary>
    /// Scratch vectors filled by the set helpers and, through ref, by
    /// PrimitivesUtils.ConverVector3. Vector3 is a struct, so assigning one to a transform copies
    /// it, and later reuse cannot move that transform.
    /// </summary>
    static Vector3 vector3_1 = new Vector3();
    static Vector3 vector3_2 = new Vector3();
    /// <summary>
    /// Name of the child that SetShadow looks up under the given parent.
    /// </summary>
    static String shadowName = "shadow";
    static Vector2 vector2 = new Vector2();
    static Color color = new Color();
    static Quaternion quaternion = new Quaternion();

    static void setVector2(float x, float y)
    {
        vector2.x = x;
        vector2.y = y;
    }

    /// <summary>
    /// Overwrites vector3_1 in place. Each caller assigns it to a transform right after filling it,
    /// before any other helper can refill it.
    /// </summary>
    static void setVector3_1(float x, float y, float z)
    {
        vector3_1.x = x;
        vector3_1.y = y;
        vector3_1.z = z;
    }

    static void setVector3_2(float x, float y, float z)
    {
        vector3_2.x = x;
        vector3_2.y = y;
        vector3_2.z = z;
    }

    static void setColor(float r, float g, float b, float a)
    {
        color.r = r;
        color.g = g;
        color.b = b;
        color.a = a;
    }

    /// <summary>
    /// Writes the four components exactly as given and does no normalization here, so callers must
    /// pass a valid rotation.
    /// </summary>
    static void setQuaternion(float x, float y, float z, float w)
    {
        quaternion.x = x;
        quaternion.y = y;
        quaternion.z = z;
        quaternion.w = w;
    }

    public static void ResetData()
    {
        
    }

    /// <summary>
    /// Both packed positions are decoded and pos2 is subtracted from pos1, so the transform faces
    /// from pos2 toward pos1. Example: pos1 decodes to (3,0,4) and pos2 to (0,0,0), giving a
    /// difference of (3,0,4) with magnitude 5, so forward is set. A difference of (0.3,0,0.3) has
    /// magnitude about 0.42, so the method returns and the current rotation is kept instead of
    /// being taken from a near-zero vector.
    /// </summary>
    public static void RenderRotateToPos(Transform transform, long pos1, long pos2)
    {
        PrimitivesUtils.ConverVector3(pos1, ref vector3_1);
        PrimitivesUtils.ConverVector3(pos2, ref vector3_2);

        vector3_1 -= vector3_2;

        if (vector3_1.magnitude < 0.5f)
        {
            return;
        }

        transform.forward = vector3_1;
    }

    /// <summary>
    /// Decodes into vector3_1 only. Every public caller reads vector3_1 on the very next line.
    /// </summary>
    private static void ConverVector3(long position)
    {
        PrimitivesUtils.ConverVector3(position, ref vector3_1);
    }

    public static void SetLocalPosition(Transform transform, long position)
    {
        ConverVector3(position);
        transform.localPosition = vector3_1;
    }

    /// <summary>
    /// The second decode overwrites vector3_1, so the first transform must be assigned before it.
    /// Swapping the steps would give both transforms position2.
    /// </summary>
    public static void SetLocalPosition(Transform transform1, long position1, Transform transform2, long position2)
    {
        ConverVector3(position1);
        transform1.localPosition = vector3_1;

        ConverVector3(position2);
        transform2.localPosition = vector3_1;
    }

    /// <summary>
    /// The scale uses the same packed encoding and decode as positions.
    /// </summary>
    public static void SetLocalScale(Transform transform, long scale)
    {
        ConverVector3(scale);
        transform.localScale = vector3_1;
    }

    /// <summary>
    /// The packed long supplies the quaternion's x, y and z through the same decode as positions,
    /// and w comes as a separate float.
    /// </summary>
    public static void SetRotation(Transform transform, long rotation, float rotationW)
    {
        ConverVector3(rotation);
        setQuaternion(vector3_1.x, vector3_1.y, vector3_1.z, rotationW);
        transform.rotation = quaternion;
    }

    public static void SetForward(Transform transform, long forward)
    {
        ConverVector3(forward);
        transform.forward = vector3_1;
    }

    /// <summary>
    /// Same decode-and-assign as SetRotation, done twice in order. The second decode reuses
    /// vector3_1 and the quaternion only after tposeTransform has taken its copy.
    /// </summary>
    public static void SetCombineRotation(Transform tposeTransform, long rotation, float rotationW,
        Transform forwardTrans, long forwardQuat, float forwardW)
    {
        ConverVector3(rotation);
        setQuaternion(vector3_1.x, vector3_1.y, vector3_1.z, rotationW);
        tposeTransform.rotation = quaternion;

        ConverVector3(forwardQuat);
        setQuaternion(vector3_1.x, vector3_1.y, vector3_1.z, forwardW);
        forwardTrans.rotation = quaternion;
    }

    /// <summary>
    /// The null check comes before reparenting. The overload below then does the layer and scale
    /// work on the already parented object.
    /// </summary>
    public static void SetEffect(int groupIndex, GameObject gameObject, Transform parent, int targetLayer,
        float topOffsetY, float bottomOffsetY, float effectScale)
    {
        if (gameObject == null)
        {
            return;
        }

        gameObject.transform.SetParent(parent);
        SetEffect(groupIndex, gameObject, targetLayer, topOffsetY, bottomOffsetY, effectScale);
    }

    /// <summary>
    /// The order is Normalized, then ChangeEffectLayers with the group, layer, offsets and scale,
    /// and activation last. The effect therefore becomes active only after its layer data is
    /// applied. A null object is ignored.
    /// </summary>
    public static void SetEffect(int groupIndex, GameObject gameObject, int targetLayer, float topOffsetY, float bottomOffsetY,
        float effectScale)
    {
        if (gameObject == null)
        {
            return;
        }

        gameObject.Normalized();
        CustomUnityUtils.ChangeEffectLayers(groupIndex, gameObject, targetLayer, topOffsetY, bottomOffsetY, effectScale);
        gameObject.SetSmartActive(true);
    }

    /// <summary>
    /// Width becomes offset plus the text's preferred width, and height is kept. Example: offset 20
    /// and preferredWidth 56 give a width of 76. A missing background or text leaves everything
    /// unchanged.
    /// </summary>
    public static void SetItemSpendNum(RectTransform bg, Text text, float offset)
    {
        if (bg == null)
        {
            return;
        }

        if (text == null)
        {
            return;
        }

        UIUtils.SetSizeDelta(bg, offset + text.preferredWidth, bg.sizeDelta.y);
    }

    /// <summary>
    /// Null is rejected by the assertion before the active state is set and the layer is applied to
    /// the whole object.
    /// </summary>
    public static void SetSmartActiveAndLayer(GameObject gameObject, bool active, int layer)
    {
        AssertExUtils.IsNotNull(gameObject, "gameObject不能为空");
        gameObject.SetSmartActive(active);
        CustomUnityUtils.ChangeLayers(gameObject, layer);
    }

    /// <summary>
    /// Makes a new clone of original. Transform.Find returns null when no child named "tpose"
    /// exists, so tposeTransform may be null.
    /// </summary>
    public static GameObject CreateEmptyBound(GameObject original, Transform parent, out Transform retTransform, out Transform tposeTransform)
    {
        var gameObject = Object.Instantiate(original);
        gameObject.SetParent(parent, false);
        retTransform = gameObject.transform;

        tposeTransform = retTransform.Find("tpose");
        return gameObject;
    }

    /// <summary>
    /// Pooled counterpart of CreateEmptyBound: reuses original itself instead of cloning, and
    /// reactivates it first.
    /// </summary>
    public static GameObject FetchEmptyBound(GameObject original, Transform parent, out Transform retTransform, out Transform tposeTransform)
    {
        original.SetSmartActive(true);
        original.SetParent(parent, false);
        retTransform = original.transform;

        tposeTransform = retTransform.Find("tpose");
        return original;
    }

    /// <summary>
    /// Creates a fresh object with no extra components. Both the object and its transform are
    /// handed back so the caller needs no lookup.
    /// </summary>
    public static GameObject CreateEmptyObject(out Transform transform)
    {
        var gameObject = new GameObject();
        gameObject.SetActive(true);
        transform = gameObject.transform;
        return gameObject;
    }

    /// <summary>
    /// Pooled counterpart of CreateEmptyObject: reactivates the given object and returns it with
    /// its transform.
    /// </summary>
    public static GameObject FetchEmptyObject(GameObject original, out Transform transform)
    {
        original.SetSmartActive(true);
        transform = original.transform;
        return original;
    }

    /// <summary>
    /// Clones original and resolves its anchor points. tpose, node and forward are direct children,
    /// while head, chest and foot sit under node. The prefab must contain a "node" child, because
    /// the three nested Find calls dereference nodeTrans.
    /// </summary>
    public static GameObject CreateUnitBound(GameObject original, Transform parent, out Transform retTransform, 
        out Transform tposeTransform, out Transform nodeTrans, out Transform headTrans, out Transform chestTrans, 
        out Transform footTrans, out Transform forwardTrans)
    {
        var gameObject = Object.Instantiate(original);
        gameObject.SetParent(parent, false);
        retTransform = gameObject.transform;

        tposeTransform = retTransform.Find("tpose");
        nodeTrans = retTransform.Find("node");
        headTrans = nodeTrans.Find("head");
        chestTrans = nodeTrans.Find("chest");
        footTrans = nodeTrans.Find("foot");
        forwardTrans = retTransform.Find("forward");

        return gameObject;
    }

    /// <summary>
    /// Reuses a pooled unit instead of cloning it. The six child scales are reset to 1 and the
    /// root's local rotation to zero, so values left from an earlier use do not carry over. The
    /// root's own local scale is not reset. The same "node" child is required as in
    /// CreateUnitBound.
    /// </summary>
    public static GameObject FetchUnitBound(GameObject original, Transform parent, out Transform retTransform,
        out Transform tposeTransform, out Transform nodeTrans, out Transform headTrans, out Transform chestTrans,
        out Transform footTrans, out Transform forwardTrans)
    {
        original.SetSmartActive(true);
        original.SetParent(parent, false);
        retTransform = original.transform;

        tposeTransform = retTransform.Find("tpose");
        nodeTrans = retTransform.Find("node");
        headTrans = nodeTrans.Find("head");
        chestTrans = nodeTrans.Find("chest");
        footTrans = nodeTrans.Find("foot");
        forwardTrans = retTransform.Find("forward");

        setVector3_1(1, 1, 1);
        tposeTransform.localScale = vector3_1;
        nodeTrans.localScale = vector3_1;
        headTrans.localScale = vector3_1;
        chestTrans.localScale = vector3_1;
        footTrans.localScale = vector3_1;
        forwardTrans.localScale = vector3_1;

        setVector3_1(0, 0, 0);
        retTransform.localEulerAngles = vector3_1;

        return original;
    }

    /// <summary>
    /// Parks the object under parent and restores a local scale of 1. It returns false when the
    /// object is null, and Unity's overloaded comparison also treats a destroyed object as null.
    /// </summary>
    public static bool PushObject(GameObject gameObject, Transform parent)
    {
        if (gameObject != null)
        {
            gameObject.SetParent(parent);
            setVector3_1(1, 1, 1);
            gameObject.transform.localScale = vector3_1;
            return true;
        }

        return false;
    }

    /// <summary>
    /// Same as PushObject but leaves the scale untouched.
    /// </summary>
    public static bool PushSimpleObject(GameObject gameObject, Transform parent)
    {
        if (gameObject != null)
        {
            gameObject.SetParent(parent);
            return true;
        }

        return false;
    }

    /// <summary>
    /// Configures the child named by shadowName, which must exist and carry a Renderer. The changes
    /// go to sharedMaterial, so every renderer using that material asset gets the new shader,
    /// render queue and tint. The transform is then activated, positioned and scaled from the six
    /// floats.
    /// </summary>
    public static Transform SetShadow(Transform parent, Shader shader, float px, float py, float pz, float scaleX,
        float scaleY, float scaleZ)
    {
        Transform shadow = parent.Find(shadowName);
        Renderer renderer = shadow.GetComponent<Renderer>();
        renderer.sharedMaterial.shader = shader;
        renderer.sharedMaterial.renderQueue = 2899;

        setColor(0.16862746f, 0.16862746f, 0.16862746f, 0.22745098f);
        renderer.sharedMaterial.SetColor("_TintColor", color);

        shadow.SetSmartActive(true);
        setVector3_1(px, py, pz);
        shadow.localPosition = vector3_1;

        setVector3_1(scaleX, scaleY, scaleZ);
        shadow.localScale = vector3_1;

        return shadow;
    }

    /// <summary>
    /// Shader property names shared by SetIce, CancelIce and UpdateMatAndRender.
    /// </summary>
    const string MAT_COMMON_ADDCOLOR = "_AddColor";
    const string MAT_COMMON_GERY = "_Gery";
    const string MAT_COMMON_ALPHA = "_Alpha";
    const string MAT_COMMON_ADDINS = "_AddIns";
    const string MAT_COMMON_ALLBRIGHTNESS = "_AllBrightness";
    const string MAT_COMMON_HITPERCENT = "_HitPercent";

    /// <summary>
    /// Applies the ice look: an opaque additive color with its strength, then rim-light color,
    /// intensity and a fixed direction. The rim keyword is enabled so the shader uses them. The
    /// render queue is replaced as well.
    /// </summary>
    public static void SetIce(Material material, float addR, float addG, float addB, float addIns, float rimR,
        float rimG, float rimB, float instensity, int renderQueue)
    {
        setColor(addR, addG, addB, 1);
        material.SetColor(MAT_COMMON_ADDCOLOR, color);
        material.SetFloat(MAT_COMMON_ADDINS, addIns);

        setColor(rimR, rimG, rimB, 1);
        material.SetColor("_RimLightColor", color);
        material.SetFloat("_RimLightInstensity", instensity);
        material.SetVector("_RimLightDir", new Vector4(0, 90, 0, 1));

        material.EnableKeyword("USERIMCOLOR");
        material.renderQueue = renderQueue;
    }

    /// <summary>
    /// Undoes SetIce on the same material. It zeroes both intensities, turns the rim keyword off
    /// and restores the caller's render queue.
    /// </summary>
    public static void CancelIce(Material material, int renderQueue)
    {
        setColor(1, 1, 1, 1);
        material.SetColor(MAT_COMMON_ADDCOLOR, color);
        material.SetFloat("_RimLightInstensity", 0);
        material.SetFloat(MAT_COMMON_ADDINS, 0);
        material.DisableKeyword("USERIMCOLOR");
        material.renderQueue = renderQueue;
    }

    /// <summary>
    /// Includes inactive children. Reading renderer.material gives each renderer its own material
    /// instance, so the brightness change does not reach shared assets.
    /// </summary>
    public static void SetBrightness(GameObject gameObject, float light)
    {
        SkinnedMeshRenderer[] renderers = gameObject.GetComponentsInChildren<SkinnedMeshRenderer>(true);

        for(int i = 0; i < renderers.Length; ++i)
        {
            SkinnedMeshRenderer smr = renderers[i];
            smr.material.SetFloat("_Brightness", light);
        }
    }

    /// <summary>
    /// Enables or disables every SkinnedMeshRenderer below the object, including those on inactive
    /// children.
    /// </summary>
    public static void ShowMesh(GameObject gameObject, bool flag)
    {
        SkinnedMeshRenderer[] renderers = gameObject.GetComponentsInChildren<SkinnedMeshRenderer>(true);

        for(int i = 0; i < renderers.Length; ++i)
        {
            SkinnedMeshRenderer smr = renderers[i];
            smr.enabled = flag;
        }
    }

    /// <summary>
    /// Glyphs are requested into the font texture first so GetCharacterInfo can find them, then the
    /// advances of each character are summed. Example: "ab" with advances 10 and 12 returns 22. An
    /// empty string returns 0.
    /// </summary>
    public static float GetTextWidth(Text text)
    {
        Font font = text.font;
        string content = text.text;
        font.RequestCharactersInTexture(content, text.fontSize, text.fontStyle);
        CharacterInfo info;
        float width = 0;
        for (int i = 0; i < content.Length; i++)
        {
            font.GetCharacterInfo(content[i], out info, text.fontSize, text.fontStyle);
            width += info.advance;
        }

        return width;
    }

    /// <summary>
    /// The child must exist. A missing child makes the GetComponent call fail instead of returning
    /// null.
    /// </summary>
    public static Animator FindAnimator(Transform transform, string childName)
    {
        var child = transform.Find(childName);
        return child.GetComponent<Animator>();
    }

    #region Set Components
    /// <summary>
    /// Looks the component up by runtime type and returns it as the base Component. The child must
    /// exist.
    /// </summary>
    public static Component FindComponentName(Transform transform, String childName, System.Type type)
    {
        Transform child = transform.Find(childName);
        return child.GetComponent(type);
    }

    /// <summary>
    /// Unlike FindAnimator, a missing child is skipped quietly.
    /// </summary>
    public static void SetChildActive(Transform transform, String childName, bool active)
    {
        Transform child = transform.Find(childName);
        if (child != null)
        {
            child.SetSmartActive(active);
        }
    }
    #endregion

    #region CreateModel
    /// <summary>
    /// Finds three shadow children, which must all exist. Each gets the material only when one is
    /// supplied, an x scale of scaleX × 1.4 (scaleX 1 gives 1.4), and the layer. Only the first is
    /// activated and positioned; the other two keep their current active state and position.
    /// </summary>
    public static void BaseInitShadow(Transform transform, Material shadowMat, int layer, float scaleX, float scaleY, float scaleZ,
        float px, float py, float pz, out Transform shadowTrans1, out Transform shadowTrans2, out Transform shadowTrans3)
    {
        shadowTrans1 = transform.Find("shadow");
        shadowTrans2 = transform.Find("shadow1");
        shadowTrans3 = transform.Find("shadow2");

        Renderer renderer = shadowTrans1.GetComponent<Renderer>();
        if (shadowMat != null)
        {
            renderer.sharedMaterial = shadowMat;
        }

        CustomUnityUtils.SetLocalScale(shadowTrans1, scaleX*1.4f, scaleY, scaleZ);
        CustomUnityUtils.ChangeLayers(shadowTrans1.gameObject, layer);

        renderer = shadowTrans2.GetComponent<Renderer>();
        if (shadowMat != null)
        {
            renderer.sharedMaterial = shadowMat;
        }
        CustomUnityUtils.SetLocalScale(shadowTrans2, scaleX*1.4f, scaleY, scaleZ);
        CustomUnityUtils.ChangeLayers(shadowTrans2.gameObject, layer);

        renderer = shadowTrans3.GetComponent<Renderer>();
        if (shadowMat != null)
        {
            renderer.sharedMaterial = shadowMat;
        }
        CustomUnityUtils.SetLocalScale(shadowTrans3, scaleX*1.4f, scaleY, scaleZ);
        CustomUnityUtils.ChangeLayers(shadowTrans3.gameObject, layer);

        shadowTrans1.SetSmartActive(true);
        CustomUnityUtils.SetLocalPosition(shadowTrans1, px, py, pz);
    }

    /// <summary>
    /// Passes the quaternion's four components straight through to CustomUnityUtils.SetRotation.
    /// </summary>
    public static void SetEntityRotate(Transform transform, Quaternion rotationQuat)
    {
        CustomUnityUtils.SetRotation(transform, rotationQuat.x, rotationQuat.y, rotationQuat.z, rotationQuat.w); //方向四元数
    }

    /// <summary>
    /// Keeps only the local x angle and zeroes y and z. Example: (30, 45, 10) becomes (30, 0, 0).
    /// The Y and Z variants below keep their own axis the same way.
    /// </summary>
    public static void SetLocalEulerAnglesZeroX(Transform transform)
    {
        setVector3_1(transform.localEulerAngles.x, 0, 0);
        transform.localEulerAngles = vector3_1;
    }

    public static void SetLocalEulerAnglesZeroY(Transform transform)
    {
        float x = transform.localEulerAngles.y;
        setVector3_1(0, x, 0);
        transform.localEulerAngles = vector3_1;
    }

    public static void SetLocalEulerAnglesZeroZ(Transform transform)
    {
        float x = transform.localEulerAngles.z;
        setVector3_1(0, 0, x);
        transform.localEulerAngles = vector3_1;
    }

    /// <summary>
    /// Opaque black, used as the additive color default in UpdateMatAndRender.
    /// </summary>
    static readonly Color DEFAULT_COLOR = new Color(0, 0, 0, 1);

    /// <summary>
    /// Shared final step of every model builder. It writes into whichever material it is given:
    /// renderer.material, a per-renderer copy, in the plain vertex builders; the Spine atlas
    /// material in the Spine builders; and the caller's shared material in the Ex variants. The
    /// render queue and skin texture are applied last.
    /// </summary>
    static void UpdateMatAndRender(MeshRenderer renderer, Material npcMat, Texture skin, int renderQueue)
    {
        //渲染层默认：接收阴影、投射阴影、反射探头、光照探头、动态遮挡剔除全关闭
        renderer.receiveShadows = false;
        renderer.reflectionProbeUsage = UnityEngine.Rendering.ReflectionProbeUsage.Off;
        renderer.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
        renderer.lightProbeUsage = UnityEngine.Rendering.LightProbeUsage.Off;
        renderer.allowOcclusionWhenDynamic = false;

        //设定shader属性默认值 灰度0，透明度1，叠加颜色黑色，叠加系数0，整体亮度1，hit区间0
        npcMat.SetFloat(MAT_COMMON_GERY, 0);
        npcMat.SetFloat(MAT_COMMON_ALPHA, 1);
        npcMat.SetColor(MAT_COMMON_ADDCOLOR, DEFAULT_COLOR);
        npcMat.SetFloat(MAT_COMMON_ADDINS, 0);
        npcMat.SetFloat(MAT_COMMON_ALLBRIGHTNESS, 1f);
        npcMat.SetFloat(MAT_COMMON_HITPERCENT, 0);

        npcMat.renderQueue = renderQueue;
        npcMat.mainTexture = skin;
    }

    /// <summary>
    /// setting layout: [0] animation interval, [1] turn flag (1 rotates 180° about y), [2] render
    /// queue, [3] scale in thousandths. Example: scale 1500 gives an x/y scale of 1.5. The array
    /// needs at least four entries. The pooled mesh already on the MeshFilter is kept and passed to
    /// AnimationManager.GetAnimation.
    /// </summary>
    public static void BuildSpineVerticesModelInPool(GameObject tpose, int[] setting, Texture skin,
        out MeshRenderer renderer, out Transform rendererTrans, out MeshFilter meshFilter,
        out VerticesAnimation vecAnim, out Mesh verticesSpineModel, out Material npcMat)
    {
        bool turn = setting[1] == 1;
        int renderQueue = setting[2];
        int animInterval = setting[0];
        int scale = setting[3];

        renderer = tpose.GetComponentInChildren<MeshRenderer>();
        rendererTrans = renderer.transform;
        rendererTrans.localScale = new Vector3(scale * 0.001f, scale * 0.001f, 1);
        rendererTrans.localEulerAngles = new Vector3(0f, (turn ? 180 : 0), 0f);

        if (tpose.activeSelf == false)
        {
            tpose.SetActive(true);
        }

        meshFilter = tpose.GetComponentInChildren<MeshFilter>();
        verticesSpineModel = meshFilter.sharedMesh;
        vecAnim = AnimationManager.GetAnimation(meshFilter, animInterval);

        npcMat = renderer.material;
        UpdateMatAndRender(renderer, npcMat, skin, renderQueue);
    }

    /// <summary>
    /// Same setting layout as the pooled builder. This variant gives the MeshFilter a new empty
    /// Mesh and has AnimationManager.CreateAnimation build the animation from the listed animation
    /// names.
    /// </summary>
    public static void BuildSpineVerticesModel(GameObject tpose, int[] setting, Mesh spineMesh, Texture skin,
        String[] animsName, out MeshRenderer renderer, out Transform rendererTrans, out MeshFilter meshFilter,
        out VerticesAnimation vecAnim, out Mesh verticesSpineModel, out Material npcMat)
    {
        bool turn = setting[1] == 1;
        int renderQueue = setting[2];
        int animInterval = setting[0];
        int scale = setting[3];

        renderer = tpose.GetComponentInChildren<MeshRenderer>();
        rendererTrans = renderer.transform;
        rendererTrans.localScale = new Vector3(scale * 0.001f, scale * 0.001f, 1);
        rendererTrans.localEulerAngles = new Vector3(0f, (turn ? 180 : 0), 0f);

        if (tpose.activeSelf == false)
        {
            tpose.SetActive(true);
        }

        meshFilter = tpose.GetComponentInChildren<MeshFilter>();
        verticesSpineModel = new Mesh();
        meshFilter.sharedMesh = verticesSpineModel;
        vecAnim = AnimationManager.CreateAnimation(meshFilter, animInterval, animsName);

        npcMat = renderer.material;
        UpdateMatAndRender(renderer, npcMat, skin, renderQueue);
    }

    /// <summary>
    /// Like the pooled builder, but the caller's material is installed as the shared material.
    /// UpdateMatAndRender then edits that shared material, so every renderer using it sees the new
    /// queue and texture.
    /// </summary>
    public static void BuildSpineVerticesModelInPoolEx(GameObject tpose, int[] setting, Texture skin, Material npcMat,
        out MeshRenderer renderer, out Transform rendererTrans, out MeshFilter meshFilter,
        out VerticesAnimation vecAnim, out Mesh verticesSpineModel)
    {
        bool turn = setting[1] == 1;
        int renderQueue = setting[2];
        int animInterval = setting[0];
        int scale = setting[3];

        renderer = tpose.GetComponentInChildren<MeshRenderer>();
        rendererTrans = renderer.transform;
        rendererTrans.localScale = new Vector3(scale * 0.001f, scale * 0.001f, 1);
        rendererTrans.localEulerAngles = new Vector3(0f, (turn ? 180 : 0), 0f);

        if (tpose.activeSelf == false)
        {
            tpose.SetActive(true);
        }

        meshFilter = tpose.GetComponentInChildren<MeshFilter>();
        verticesSpineModel = meshFilter.sharedMesh;
        vecAnim = AnimationManager.GetAnimation(meshFilter, animInterval);
        renderer.sharedMaterial = npcMat;
        UpdateMatAndRender(renderer, npcMat, skin, renderQueue);
    }

    /// <summary>
    /// Fresh-mesh builder using the caller's shared material, combining the steps of
    /// BuildSpineVerticesModel and BuildSpineVerticesModelInPoolEx.
    /// </summary>
    public static void BuildSpineVerticesModelEx(GameObject tpose, int[] setting, Mesh spineMesh, Texture skin,
        String[] animsName, Material npcMat, out MeshRenderer renderer, out Transform rendererTrans,
        out MeshFilter meshFilter, out VerticesAnimation vecAnim, out Mesh verticesSpineModel)
    {
        bool turn = setting[1] == 1;
        int renderQueue = setting[2];
        int animInterval = setting[0];
        int scale = setting[3];

        renderer = tpose.GetComponentInChildren<MeshRenderer>();
        rendererTrans = renderer.transform;
        rendererTrans.localScale = new Vector3(scale * 0.001f, scale * 0.001f, 1);
        rendererTrans.localEulerAngles = new Vector3(0f, (turn ? 180 : 0), 0f);

        if (tpose.activeSelf == false)
        {
            tpose.SetActive(true);
        }

        meshFilter = tpose.GetComponentInChildren<MeshFilter>();
        verticesSpineModel = new Mesh();
        meshFilter.sharedMesh = verticesSpineModel;
        vecAnim = AnimationManager.CreateAnimation(meshFilter, animInterval, animsName);
        renderer.sharedMaterial = npcMat;
        UpdateMatAndRender(renderer, npcMat, skin, renderQueue);
    }

    /// <summary>
    /// setting layout differs from the vertex builders: [0] flip flag, [1] render queue, [2] adjust
    /// flag, [3] scale in thousandths, [4] local y in thousandths. Example: {1, 3000, 1, 800, 250}
    /// flips 180°, scales to 0.8 and moves local y to 0.25. When [2] is not 1, [3] and [4] are
    /// ignored. Setting DefaultMix to 0 makes switches without an explicit mix change at once.
    /// </summary>
    public static void BuildSpineModelInPool(GameObject tpose, int[] setting, Texture skin,
        out MeshRenderer renderer, out Transform rendererTrans, out SkeletonAnimation skeletonAnimation,
        out SpineAnimationState skeletonAnimationState, out Material npcMat)
    {
        bool flip = setting[0] == 1;
        int renderQueue = setting[1];
        bool offset1 = setting[2] == 1;
        float scale1 = setting[3] * 0.001f;
        float offset2 = setting[4] * 0.001f;

        renderer = tpose.GetComponentInChildren<MeshRenderer>();
        rendererTrans = renderer.transform;

        //调整resource中模型问题--备用
        if (offset1)
        {
            rendererTrans.localScale = new Vector3(scale1, scale1, 1);
            Vector3 localPos = rendererTrans.localPosition;
            rendererTrans.localPosition = new Vector3(localPos.x, offset2, localPos.z);
        }

        rendererTrans.localEulerAngles = new Vector3(0f, (flip ? 180 : 0), 0f);

        if (tpose.activeSelf == false)
        {
            tpose.SetActive(true);
        }

        skeletonAnimation = tpose.GetComponentInChildren<SkeletonAnimation>();
        // Requires at least one atlas asset. Its primary material is shared, so assigning the skin
        // here affects every skeleton using that atlas asset.
        AtlasAssetBase atlasAssetBase = skeletonAnimation.skeletonDataAsset.atlasAssets[0];
        npcMat = atlasAssetBase.PrimaryMaterial;
        npcMat.mainTexture = skin;
        renderer.sharedMaterials = new Material[] { };
        renderer.sharedMaterial = atlasAssetBase.PrimaryMaterial;
        UpdateMatAndRender(renderer, npcMat, skin, renderQueue);

        //直接设置可见，不需要等待下一帧，减少部分消息
        renderer.enabled = true;

        skeletonAnimationState = skeletonAnimation.AnimationState;
        var data = skeletonAnimationState.Data;
        data.DefaultMix = 0;
    }

    /// <summary>
    /// Same setting layout as BuildSpineModelInPool. Instead of a pooled atlas, it builds a new
    /// material from the shader and skin, a runtime atlas and skeleton data from the two text
    /// assets, and gives each call its own material. UpdateMode.Nothing stops the skeleton updating
    /// while it is not visible.
    /// </summary>
    public static void BuildSpineModel(GameObject tpose, int[] setting, TextAsset skeletonDataStatic,
        TextAsset atlasDataStatic, Texture skin, Shader spineDefaultShader, out MeshRenderer renderer,
        out Transform rendererTrans, out SkeletonAnimation skeletonAnimation, out SpineAnimationState skeletonAnimationState,
        out Material npcMat)
    {
        bool flip = setting[0] == 1;
        int renderQueue = setting[1];
        bool offset1 = setting[2] == 1;
        float scale1 = setting[3] * 0.001f;
        float offset2 = setting[4] * 0.001f;

        renderer = tpose.GetComponentInChildren<MeshRenderer>();
        rendererTrans = renderer.transform;

        if (offset1)
        {
            rendererTrans.localScale = new Vector3(scale1, scale1, 1);
            Vector3 localPos = rendererTrans.localPosition;
            rendererTrans.localPosition = new Vector3(localPos.x, offset2, localPos.z);
        }

        rendererTrans.localEulerAngles = new Vector3(0f, (flip ? 180 : 0), 0f);

        if (tpose.activeSelf == false)
        {
            tpose.SetActive(true);
        }

        skeletonAnimation = tpose.GetComponentInChildren<SkeletonAnimation>();

        Material material = new Material(spineDefaultShader);
        material.mainTexture = skin;
        Material[] materialArray = new Material[]{material};
        var spineAtlas = SpineAtlasAsset.CreateRuntimeInstance(atlasDataStatic, materialArray, false, null);
        SpineAtlasAsset[] atlasArray = new SpineAtlasAsset[]{spineAtlas};
        SkeletonDataAsset skeDataAsset = SkeletonDataAsset.CreateRuntimeInstance(skeletonDataStatic, atlasArray, true, 0.01f);
        skeletonAnimation.skeletonDataAsset = skeDataAsset;
        skeletonAnimation.useClipping = false;
        skeletonAnimation.zSpacing = -0.0001f; //默认
        skeletonAnimation.updateWhenInvisible = UpdateMode.Nothing;

        npcMat = spineAtlas.PrimaryMaterial;
        renderer.sharedMaterials = new Material[] { };
        renderer.sharedMaterial = spineAtlas.PrimaryMaterial;
        UpdateMatAndRender(renderer, npcMat, skin, renderQueue);

        //直接设置可见，不需要等待下一帧，减少部分消息
        renderer.enabled = true;

        skeletonAnimationState = skeletonAnimation.AnimationState;
        var data = skeletonAnimationState.Data;
        data.DefaultMix = 0;
    }

    /// <summary>
    /// Matches BuildSpineModel step for step except that the skeleton data comes from
    /// CreateSingleActionRuntimeInstance, which is also given defaultAction.
    /// </summary>
    public static void BuildMainUISpineModel(GameObject tpose, int[] setting, TextAsset skeletonDataStatic,
        TextAsset atlasDataStatic, Texture skin, Shader spineDefaultShader, string defaultAction, out MeshRenderer renderer,
        out Transform rendererTrans, out SkeletonAnimation skeletonAnimation, out SpineAnimationState skeletonAnimationState,
        out Material npcMat)
    {
        bool flip = setting[0] == 1;
        int renderQueue = setting[1];
        bool offset1 = setting[2] == 1;
        float scale1 = setting[3] * 0.001f;
        float offset2 = setting[4] * 0.001f;

        renderer = tpose.GetComponentInChildren<MeshRenderer>();
        rendererTrans = renderer.transform;

        //调整resource中模型问题--备用
        if (offset1)
        {
            rendererTrans.localScale = new Vector3(scale1, scale1, 1);
            Vector3 localPos = rendererTrans.localPosition;
            rendererTrans.localPosition = new Vector3(localPos.x, offset2, localPos.z);
        }

        rendererTrans.localEulerAngles = new Vector3(0f, (flip ? 180 : 0), 0f);

        if (tpose.activeSelf == false)
        {
            tpose.SetActive(true);
        }

        skeletonAnimation = tpose.GetComponentInChildren<SkeletonAnimation>();

        Material material = new Material(spineDefaultShader);
        material.mainTexture = skin;
        Material[] materialArray = new Material[]{material};
        var spineAtlas = SpineAtlasAsset.CreateRuntimeInstance(atlasDataStatic, materialArray, false, null);
        SpineAtlasAsset[] atlasArray = new SpineAtlasAsset[]{spineAtlas};

        SkeletonDataAsset skeDataAsset = SkeletonDataAsset.CreateSingleActionRuntimeInstance(skeletonDataStatic, atlasArray, true, defaultAction, 0.01f);

        skeletonAnimation.skeletonDataAsset = skeDataAsset;
        skeletonAnimation.useClipping = false;
        skeletonAnimation.zSpacing = -0.0001f; //默认
        skeletonAnimation.updateWhenInvisible = UpdateMode.Nothing;
    
        npcMat = spineAtlas.PrimaryMaterial;
        renderer.sharedMaterials = new Material[] { };
        renderer.sharedMaterial = spineAtlas.PrimaryMaterial;
        UpdateMatAndRender(renderer, npcMat, skin, renderQueue);

        //直接设置可见，不需要等待下一帧，减少部分消息
        renderer.enabled = true;

        skeletonAnimationState = skeletonAnimation.AnimationState;
        var data = skeletonAnimationState.Data;
        data.DefaultMix = 0;
    }
    #endregion

    #region Effects
    /// <summary>
    /// A null entity returns before the effect is touched. The entity's world position, raised by
    /// offsetY, becomes the effect's local position. Example: entity at (2,0,5) with offsetY 1.5
    /// places the effect at (2,1.5,5).
    /// </summary>
    public static void ShowDieEffectEx(Transform entityTransform, GameObject effect, float offsetY, int layer)
    {
        if (entityTransform == null)
        {
            return;
        }
        effect.SetSmartActive(true);
        CustomUnityUtils.ChangeLayers(effect, layer);
        
        var position = entityTransform.position;
        CustomUnityUtils.SetObjLocalPosition(effect, position.x, position.y + offsetY, position.z);
    }

    /// <summary>
    /// A flip turns the effect 180° about y. Otherwise its rotation is reset to zero, so a reused
    /// effect does not keep an old flip.
    /// </summary>
    public static void ShowEnterEffect(GameObject effect, float x, float y, float z, bool isFlip, int layer)
    {
        effect.SetSmartActive(true);
        if(isFlip)
        {
            CustomUnityUtils.SetEulerAngles(effect.transform, 0, 180, 0);
        }
        else
        {
            CustomUnityUtils.SetEulerAngles(effect.transform, 0, 0, 0);
        }
        CustomUnityUtils.SetObjLocalPosition(effect, x, y, z);
        CustomUnityUtils.ChangeLayers(effect, layer);
    }
    #endregion

    /// <summary>
    /// The node must exist and carry a SpriteRenderer. It always gets the common UI sprite material
    /// from CSModelShaderManager, replacing whatever it had.
    /// </summary>
    public static void SetSpriteRenderer(Transform transform, string nodeName, Sprite sprite)
    {
        SpriteRenderer render = transform.Find(nodeName).GetComponent<SpriteRenderer>();
        render.sprite = sprite;
        render.sharedMaterial = CSModelShaderManager.Instance.uiSpriteCommonMat;
    }

    public static void SetNodeSprite(Transform transform, string nodeName, Sprite sprite)
    {
        Image image = transform.Find(nodeName).GetComponent<Image>();
        image.sprite = sprite;
    }

	/// <summary>
	/// Sets one absolute order on every renderer, including inactive ones.
	/// </summary>
	public static void SetEffectSortingOrder(GameObject effectObj, int sortingOrder)
	{
        var renderers = effectObj.GetComponentsInChildren<Renderer>(true);
        foreach(Renderer render in renderers)
        {
			render.sortingOrder = sortingOrder;
		}
	}

    /// <summary>
    /// Shifts each renderer's order instead of replacing it, so relative order inside the effect is
    /// kept. Example: orders 1 and 3 with sortingOrder 10 become 11 and 13.
    /// </summary>
    public static void AddEffectSortingOrder(GameObject effectObj, int sortingOrder)
    {
        var renderers = effectObj.GetComponentsInChildren<Renderer>(true);
        foreach (Renderer render in renderers)
        {
            render.sortingOrder += sortingOrder;
        }
    }

    /// <summary>
    /// Applies the full rotation, then keeps only the resulting local yaw. Example: a quaternion
    /// giving local angles (20, 90, 5) ends as (0, 90, 0).
    /// </summary>
    public static void SetAtkEntityRotate(Transform transform, float x, float y, float z, float w)
    {
        CustomUnityUtils.SetRotation(transform, x, y, z, w); //方向四元数
        CustomUnityUtils.SetLocalEulerAngles(transform, 0, transform.localEulerAngles.y, 0);
    }

    /// <summary>
    /// Points the transform along the given direction, then drops its x and z angles through
    /// SetLocalEulerAnglesZeroY.
    /// </summary>
    public static void SetAtkEntityForward(Transform transform, float x, float y, float z)
    {
        CustomUnityUtils.SetForward(transform, x, y, z);
        SetLocalEulerAnglesZeroY(transform);
    }

    /// <summary>
    /// Pairs MeshFilters by index, relying on clone and original listing them in the same order.
    /// The clone must not report more MeshFilters than the original. Assigning the original's
    /// sharedMesh to each clone filter's mesh makes both use the same mesh.
    /// </summary>
    public static GameObject ShowMonsterLineTerminusEffect(GameObject original, Transform parent)
    {
        GameObject effect = CustomUnityUtils.CloneGameObject(original, false);
        var renderers = original.GetComponentsInChildren<MeshFilter>();
        var clonerenderers = effect.GetComponentsInChildren<MeshFilter>();
        for (int i = 0; i < clonerenderers.Length; i++)
        {
            clonerenderers[i].mesh = renderers[i].sharedMesh;
        }

        effect.SetParent(parent);
        return effect;
    }

    /// <summary>
    /// Keeps asset reference counts balanced. When a releaver already holds a path, that reference
    /// is released before the new path is counted. When the same path is passed again, the count
    /// goes down and back up, a net change of zero. The path is stored on the releaver so the next
    /// call can release it. The sprite is assigned only after its reference is counted.
    /// </summary>
    public static void SetIcon(GameObject gameObject, Sprite sprite, string path)
    {
        var icon = gameObject.GetComponent<Image>();
        var releaver = gameObject.GetComponent<IconAutoReleaser>();
        if (releaver == null)
        {
            releaver = gameObject.AddComponent<IconAutoReleaser>();
        }
        else
        {
            if (!string.IsNullOrEmpty(releaver.path))
            {
                icon.sprite = null;
                AssetManager.DecreaseReferenceCount(releaver.path);
            }
        }
        icon.sprite = null;
        releaver.path = path;
        AssetManager.IncreaseReferenceCount(path);
        icon.sprite = sprite;
    }

    /// <summary>
    /// The clone is placed at the given local position. Its layer comes from
    /// CSLayerUtils.TranslateLayer, combining the base layer with the group index.
    /// </summary>
    public static GameObject ShowHitCommon(int groupIndex, GameObject hitEffect, Transform parent, int layer, float x, float y, float z)
    {
        GameObject effect = CustomUnityUtils.CloneGameObjectByParent(hitEffect, parent, false, false);
        CustomUnityUtils.SetObjLocalPosition(effect, x, y, z);
        int curLayer = CSLayerUtils.TranslateLayer(layer, groupIndex);
        BaseUtils.ChangeLayers(effect, curLayer);

        return effect;
    }

    /// <summary>
    /// The default mix is set before the animation starts, so the new value applies to this
    /// transition as well as later ones.
    /// </summary>
    public static void SetSpineAnimationByName(SpineAnimationState animationState, float defaultMix, int trackIndex, String animationName, bool loop)
    {
        animationState.Data.DefaultMix = defaultMix;
        animationState.SetAnimationByName(trackIndex, animationName, loop);
    }

    /// <summary>
    /// Number and date formatting in threads without their own culture follows the invariant
    /// culture. Example: 1.5f prints as "1.5" even where the system locale uses a comma decimal
    /// separator.
    /// </summary>
    public static void SetDefaultInvariantCulture()     
    {
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
    }
}
