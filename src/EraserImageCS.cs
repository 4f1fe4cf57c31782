/*
 * Lets the user erase a RawImage's texture by dragging, making the touched pixels transparent. On
 * enable it copies the original pixels into a working texture, and the RawImage shows that texture
 * instead. Pointer down and drag map the pointer to texture pixels and clear a square brush there,
 * with extra stamps added along fast drags. Update uploads the changes at most once per frame. A
 * per-pixel flag array records what was erased, so CheckChangeNum can measure how cleared a
 * centred area is and Reset can restore the original.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System;
using Game.Logic;
using LuaInterface;

[CustomLuaClass]
public class EraserImageCS : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IDragHandler, IEndDragHandler
{

    /// <summary>
    /// Fully transparent white, written into every erased pixel.
    /// </summary>
    private Color32 eraseColor = new Color32(255, 255, 255, 0);
    /// <summary>
    /// Static, so every eraser shares the context fetched on first enable; it supplies the UI
    /// camera used to convert pointer positions.
    /// </summary>
    private static GameContext ctx;

    private Transform trans;
    private RectTransform rectTransform;
    private RawImage rawImage;

    /// <summary>
    /// Used twice: the brush is a square from -20 to +20 pixels around its centre, 41 pixels wide,
    /// and drags longer than 20 local units are split into steps.
    /// </summary>
    private const int pixelrange = 20; // 拖到边缘的范围

    /// <summary>
    /// 当前 frame image 状态
    /// </summary>
    private bool ready = false;
    private bool draging;
    private Color32[] originCols;
    private int colsLength;
    private const int maxSteps = 10; // 最大填充像素点数量
    private Vector2 lastPos = Vector2.zero; // 上次画图的位置

    private int xpixel; //像素总个数
    private int ypixel; //像素总个数
    private Texture2D temp;
    private Color32[] cols;
    /// <summary>
    /// Parallel to cols and true where a pixel was erased since the last GetTexture, so each pixel
    /// is written only once and CheckChangeNum can count it.
    /// </summary>
    private bool[] changedCols;
    private bool isDrity;

    public Action<EraserImageCS> endDragCallback;

    public void OnEnable()
    {
        rectTransform = transform.GetComponent<RectTransform>();
        rawImage = transform.GetComponent<RawImage>();
        ready = false;
        draging = false;
        lastPos = Vector2.zero;
        if (ctx == null) ctx = GameContext.GetInstance();
        GetTexture();
    }

    public void Destory()
    {
        if ((temp != null))
        {
            GameObject.Destroy(temp);
        }
        cols = null;
        changedCols = null;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        draging = true;
        Vector2 localPos;
        RectTransformUtility.ScreenPointToLocalPointInRectangle(rectTransform, eventData.position, ctx.UICamera, out localPos);
        DrawShapeInPosition(localPos);
        lastPos = localPos;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        draging = false;
    }

    /// <summary>
    /// Example: a 50-unit move gives CeilToInt(50/20) = 3 stamps, at 1/3, 2/3 and the whole way,
    /// which fills the gaps. Very long moves are capped at 10 stamps.
    /// </summary>
    public void OnDrag(PointerEventData eventData)
    {
        if (!ready) return;
        if (!draging) return;
        Vector2 localPos;
        RectTransformUtility.ScreenPointToLocalPointInRectangle(rectTransform, eventData.position, ctx.UICamera, out localPos);
        var dis = Vector2.Distance(localPos, lastPos);
        if (dis > pixelrange)
        {
            int stepNum = Mathf.CeilToInt(dis / pixelrange);
            stepNum = Math.Min(stepNum, maxSteps); // 避免数量太多导致卡顿

            // 进行插值  减少拖动间隔带来的断层缺陷
            for (int i = 1; i <= stepNum; i++)
            {
                Vector2 dragChangePos = Vector2.Lerp(lastPos, localPos, (float)i / stepNum);
                DrawShapeInPosition(dragChangePos);
            }
        }
        else
        {
            DrawShapeInPosition(localPos);
        }
        lastPos = localPos;
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        if(endDragCallback != null)
        {
            endDragCallback(this);
        }
    }

    /// <summary>
    /// Local origin maps to the texture centre at one unit per pixel, so with a 256-wide texture
    /// local x -128 is column 0. Rows and columns outside the texture are clipped, and pixels
    /// already flagged are skipped.
    /// </summary>
    private void DrawShapeInPosition(Vector2 localPos)
    {

        int xposition = Mathf.FloorToInt(xpixel * 0.5f + localPos.x); // 按像素位数
        int yposition = Mathf.FloorToInt(ypixel * 0.5f + localPos.y); // 按像素位数
        for (int yIndex = -pixelrange; yIndex <= pixelrange; yIndex++)
        {
            int toYPosition = yposition + yIndex;
            // 没拖出去才继续
            if (toYPosition >= 0 && toYPosition < ypixel)
            {
                for (int xIndex = -pixelrange; xIndex <= pixelrange; xIndex++)
                {
                    int xPosition = xposition + xIndex;
                    // 没拖出去才继续
                    if (xPosition >= 0 && xPosition < xpixel)
                    {
                        int point = toYPosition * xpixel + xPosition;
                        if (!changedCols[point])
                        {
                            cols[point] = eraseColor;
                            changedCols[point] = true;
                            isDrity = true;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// originCols is read from the RawImage only on the first call, and temp is created only when
    /// missing. Later calls therefore copy the original pixels back, show temp in the RawImage and
    /// clear every erase flag.
    /// </summary>
    private void GetTexture()
    {
        Texture2D sourceTex;
        // 像素记录信息
        if (originCols == null)
        {
            sourceTex = (Texture2D)rawImage.texture;
            originCols = sourceTex.GetPixels32();
        }

        // 创建一张新图
        if (temp == null)
        {
            Texture2D _sourceTex = (Texture2D)rawImage.texture;
            int texWidth = _sourceTex != null ? _sourceTex.width : xpixel;
            int texHeight = _sourceTex != null ? _sourceTex.height : ypixel;
            temp = new Texture2D(texWidth, texHeight, TextureFormat.RGBA32, false);
        }

        colsLength = originCols.Length;
        if (cols == null)
        {
            cols = new Color32[colsLength];
        }
        Array.Copy(originCols, cols, colsLength);
        temp.SetPixels32(cols);
        temp.Apply(false);

        xpixel = temp.width; // 总宽度
        ypixel = temp.height;    // 总高度


        // 赋值给 img
        rawImage.texture = temp;
        ready = true;
        if (changedCols == null)
        {
            changedCols = new bool[colsLength];
        }

        for (int i = 0; i < colsLength; i++)
        {
            changedCols[i] = false;
        }

    }

    /// <summary>
    /// Restores the unerased image, but only after a first GetTexture has run.
    /// </summary>
    public void Reset()
    {
        if (ready)
        {
            GetTexture();
        }
    }

	/// <summary>
	/// Batching here turns all stamps made in a frame into one SetPixels32 and Apply.
	/// </summary>
	public void Update () {
        if(isDrity && temp != null)
        {
            temp.SetPixels32(cols);
            temp.Apply(false);
            isDrity = false;
        }
    }

    /// <summary>
    /// Counts erased pixels in the rows of a width-by-height region centred in the texture.
    /// Example: with a 200x100 texture, width 100 and height 50, the offset is 50 and the start
    /// index is 25*200+50 = 5050; each later row starts 200 further on.
    /// </summary>
    public int CheckChangeNum(int width, int height)
    {
        int offset = Mathf.FloorToInt((xpixel - width) * 0.5f);
        int curpos = Mathf.FloorToInt((ypixel - height) * 0.5f) * xpixel;
        curpos += offset;
        int count = 0;
        int tempPos = 0;
        int lastStarPos = 0;
        for (int i = 0; i <= height - 1; i++)
        {
            lastStarPos = (curpos + i * xpixel);
            for (int k = 0; k < width - 1; k++)
            {
                tempPos = lastStarPos + k;
                if(changedCols[tempPos])
                {
                    count++;
                }
            }
        }
        return count;
    }

  
}
