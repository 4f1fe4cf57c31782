/*
 * Holds one shared manager whose Activate runs its setup only once: it copies the canvas
 * container's RectTransform size into Define.SCREEN_WIDTH and SCREEN_HEIGHT and publishes the
 * container and its transform through UIDefine.
 */
using UnityEngine;
using Game.Bussiness;

namespace Game.Logic
{
public class CSModuleManager
{
    bool isInitialized = false;

    GameContext ctx = GameContext.GetInstance();

    private CSModuleManager()
    {

    }

    public void Activate()
    {
        // Repeat calls return here, so screen sizes are captured from the first activation only.
        if (isInitialized) return;

        isInitialized = true;
        
        var rect = ctx.CanvasContainer.GetComponent<RectTransform>();
        var size = rect.sizeDelta;
        Game.Bussiness.Define.SCREEN_WIDTH = size.x;
        Game.Bussiness.Define.SCREEN_HEIGHT = size.y;

        UIDefine.canvasRoot = ctx.CanvasContainer;
        UIDefine.canvasTrans = rect;
    }

    void SetupModule()
    {
    }

    public void SetDelayUpdateModel(bool flag)
    {
    }

    public static CSModuleManager Instance = new CSModuleManager();
}
}
