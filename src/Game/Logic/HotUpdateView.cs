/*
 * Shows the hot update screen once its assets have loaded. Show starts loading the font, the panel
 * prefab and three atlas textures, and polls every frame until all of them are present. It then
 * builds the panel, unloads the bundles and starts copying LoadingPage progress into the bar each
 * frame. Progress takes over from that copying by stopping it, and Close stops both subscriptions
 * and destroys the panel.
 */
using Game.Asset;
using System;
using UnityEngine;
using UnityEngine.UI;
using UniRx;
using LuaInterface;
using Game.Bussiness;

namespace Game.Logic
{
public class HotUpdateView
{
    GameContext ctx = GameContext.GetInstance();

    const int hotUpdateTexNum = 3;
    /// <summary>
    /// Filled by the async load callbacks; IsLoadAllHotUpdateBg waits until every slot is set, and
    /// the build step clears the slots after unloading.
    /// </summary>
    private AssetBundle[] hotUpdateAssetBundle = new AssetBundle[hotUpdateTexNum];

    private long startTime;

    private GameObject panel;
    public GameObject Panel { get { return panel; } }

    private Slider progressBar;
    private Text lblProgressText;
    private string viewAbPath = "single$startpage$hot_update_view.prefab.single";
    protected IDisposable checkHandler;
    protected IDisposable processHandler;
    /// <summary>
    /// True only when the font bundle was loaded here instead of taken from AssetPool, so only that
    /// bundle gets unloaded.
    /// </summary>
    private bool isLoadFontAb = false;

    /// <summary>
    /// When true, the bar moves by fixed steps per update instead of showing the reported progress.
    /// </summary>
    private bool isUseFakeProgress = true;
    private RawImage image;
    private string contentText;

    public HotUpdateView()
    {
        
    }

    /// <summary>
    /// Only stores the label text that the panel shows once it is built.
    /// </summary>
    public void Show(string text)
    {
        contentText = text;
    }


    public void Show()
    {
        AssetBundle fontAb = null;
        AssetBundle viewAb = null;
        startTime = Utils.GetTimeInMillisecond();

        // A pooled font bundle is reused; otherwise it is loaded and marked as owned by this view.
        if (AssetPool.HasAsset("font$lantinghei.ttf.single"))
        {
            Game.Asset.Asset asset = AssetPool.GetAsset("font$lantinghei.ttf.single");
            fontAb = asset.assetBundle;
        }
        else
        {
            ctx.LoadAsyncContext.ReadFromLocalRes<AssetBundle>("font$lantinghei.ttf.single", (assetBundle) =>
            {
                fontAb = assetBundle;
                isLoadFontAb = true;
            });
        }

        ctx.LoadAsyncContext.ReadFromLocalRes<AssetBundle>(viewAbPath, (assetBundle) =>
        {
            viewAb = assetBundle;
        });

        for (int i = 0; i < hotUpdateTexNum; ++i)
        {
            LoadFromHotUpdateAtlas(i);
        }

        // First completes after the first frame on which all bundles are present, so the build
        // below runs at most once; disposing checkHandler before then cancels it.
        checkHandler = Observable.EveryUpdate().First(_ => fontAb != null && viewAb != null && IsLoadAllHotUpdateBg()).Subscribe(_ =>
        {
            Debug.Log("进去了");
            var obj = viewAb.GetObject<GameObject>();
            panel = Utils.Instantiate("HotUpdateView", obj, ctx.BaseCanvas);
            panel.transform.GetComponent<Canvas>().sortingOrder = 31369;

            progressBar = panel.transform.Find("Bottom/ProgressBar").GetComponent<Slider>();
            lblProgressText = panel.transform.Find("Bottom/ProgressBar/Text").GetComponent<Text>();

            var font = fontAb.GetObject<Font>();
            lblProgressText.font = font;
            // Unload(false) drops the bundle but keeps the loaded font in use by the label.
            if (isLoadFontAb) fontAb.Unload(false);

            image = panel.transform.Find("bgNew").GetComponent<RawImage>();

            progressBar.value = 0;
            lblProgressText.text = contentText;

            SetBg();

            viewAb.Unload(false);
            for (int i = 0; i < hotUpdateTexNum; ++i)
            {
                hotUpdateAssetBundle[i].Unload(false);
                hotUpdateAssetBundle[i] = null;
            }

            panel.SetActive(true);

            var dt = Utils.GetTimeInMillisecond() - startTime;
            Debug.LogFormat("启动界面耗时[{0}]", dt);

            // The first ProgressInner call runs before SyncProgress starts, so the bar is visible
            // from the first frame.
            ProgressInner(T.TI18N("更新中..."), 0f);

            SyncProgress();
        });
    }

    /// <summary>
    /// 设置Content Text, 这个方法在Show()方法之前调用有效，否则会被覆盖
    /// </summary>
    public void SetContentText(string text)
    {
        contentText = text;
    }

    private void SetBg()
    {
        image.gameObject.SetActive(true);
    }

    private void SyncProgress()
    {
        // Runs every frame until Progress or Close disposes it.
        processHandler = Observable.EveryUpdate().Subscribe(_ =>
        {
            var text = ctx.LoadingPage.GetProgressText();
            var progress = ctx.LoadingPage.GetProgress();
            ProgressInner(text, progress);
        });
    }

    private bool IsLoadAllHotUpdateBg()
    {
        for (int i = 0; i < hotUpdateTexNum; ++i)
        {
            if (hotUpdateAssetBundle[i] == null)
            {
                return false;
            }
        }
        return true;
    }

    private void LoadFromHotUpdateAtlas(int index)
    {
        var resPath = string.Format("single$atlas$hotupdate$hotupdate_{0}.png.single", index + 1);
        ctx.LoadAsyncContext.ReadFromLocalRes<AssetBundle>(resPath, (assetBundle) =>
        {
            // The index is captured per call, so each callback fills its own slot whatever order
            // loads finish in.
            hotUpdateAssetBundle[index] = assetBundle;

            assetBundle.LoadAllAssets();
        });
    }

    private void ProgressInner(string text, float progress)
    {
        // Calls made before the panel is built are dropped.
        if (progressBar == null) return;
        progressBar.gameObject.SetActive(true);

        if (isUseFakeProgress)
        {
            // In fake mode the label shows contentText, or a default line when it is empty, and
            // the text argument only picks the step size.
            lblProgressText.text = string.IsNullOrEmpty(contentText) ? T.TI18N("Entering battle...") : contentText;

            if (text.StartsWith(T.TI18N("Loading resources file...")))
            {
                // Steps add to the current value, e.g. two resource-loading updates add 0.5 each,
                // for 1.0 in total; Slider clamps the value to its maximum.
                progressBar.value += 0.5f;
            }
            else
            {
                progressBar.value += 1f;
            }
        }
        else
        {
            lblProgressText.text = text;
            progressBar.value = progress;
        }
    }

    /// <summary>
    /// Stopping the per-frame sync first keeps LoadingPage updates from overriding the value passed
    /// here.
    /// </summary>
    public void Progress(string text, float progress)
    {
        if (processHandler != null)
        {
            processHandler.Dispose();
            processHandler = null;
        }
        ProgressInner(text, progress);
    }

    public void Close()
    {
        if (processHandler != null)
        {
            processHandler.Dispose();
            processHandler = null;
        }
        if (checkHandler != null)
        {
            checkHandler.Dispose();
            checkHandler = null;
        }
        if (panel != null)
        {
            GameObject.Destroy(panel);
            panel = null;
        }
    }

    public void ShowCloseButton()
    {
    }

    public void SetUseFakeProgress(bool flag)
    {
        isUseFakeProgress = flag;
    }

    private void SavePlayerPrefs(string key, string val)
    {
        // Values are URL-escaped before storing and unescaped in GetPlayerPrefs, so the two must
        // be used as a pair.
        var cryptedVal = WWW.EscapeURL(val);
        PlayerPrefs.SetString(key, cryptedVal);
    }

    private string GetPlayerPrefs(string key)
    {
        var cryptedVal = PlayerPrefs.GetString(key);
        return WWW.UnEscapeURL(cryptedVal);
    }
}
}
