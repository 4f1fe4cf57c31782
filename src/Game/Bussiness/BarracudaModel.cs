/*
 * Runs a Barracuda ONNX model that takes one row of named game features and picks a hero, a star
 * level and a probability that a synthesis is needed. Init must run first: it registers a fixed
 * hero list with HeroConfigSet, builds the ordered feature-name layout and allocates reusable
 * buffers. Load then fetches the model and scaler assets asynchronously, queuing callbacks until
 * they arrive. Predict fills and standardizes the feature vector, runs the worker, masks out
 * heroes and star levels the board state does not allow, applies softmax and gates the decision on
 * thresholds. All state is static, so each Predict overwrites the buffers of the previous call.
 */
using UnityEngine;
using Unity.Barracuda;
using LitJson;
using Newtonsoft.Json;
using System.Diagnostics;
using UnityEngine.Rendering;
using System.Collections.Generic;
using Game.BussinessData;
using Game.Logic;
using System;

namespace Game.Bussiness
{
    public static class BarracudaModel
    {
        // 模型和缩放器
        private static Model runtimeModel;
        private static ONNXScaler scaler;
        private static IWorker worker;

        // 原本 Python 传来的特征名
        private static string[] feature_names;

        // 预先计算好的输入输出名（对应 Python 的 input_names / output_names）
        private static string inputName;
        private static string[] outputNames;

        // --- 预分配数组避免 GC ---
        private static float[] featuresScaled;      // 缩放后的输入特征
        private static float[] heroProbabilities;   // softmax 概率
        private static float[] starProbabilities;   // softmax 概率
        private static float[] heroLogitsMasked;    // 动态掩码
        private static float[] starLogitsMasked;
        private static (int star1_count, int star2_count, int star3_count)[] boardState;
        private static string modelPath = "Single/Barracuda/synthesis_model.onnx";
        private static string scalerPath = "Single/Barracuda/synthesis_scaler.json";
        /// <summary>
        /// 0 means idle or failed, 1 means loading and 2 means loaded; Loaded checks for 2.
        /// </summary>
        private static byte loadState = 0;
        /// <summary>
        /// These names are appended after the per-hero features in this order, so their positions
        /// depend on the hero count.
        /// </summary>
        private static string[] extra_names = {
            "max_total_hp",
            "gold_efficiency_ratio",
            "available_summon_grids",
            "grid_usage_ratio",
            "hero_cost",
            "bd_cost",
            "hp",
            "shield",
            "defend",
            "max_grid",
            "remaining_expandable_grids",
        };
        private static int maxTotalHpIndex = 0;
        /// <summary>
        /// Holds the callers waiting on a load in progress; AfterLoad empties it when it finishes.
        /// </summary>
        private static List<Action<bool>> linkCallback = new List<Action<bool>>();

        public static bool Loaded => loadState == 2;

        /// <summary>
        /// Subtracting the max keeps Mathf.Exp from overflowing. For example, logits [2, 1, 0] give
        /// exp [1, 0.368, 0.135], a sum of 1.503 and probabilities [0.665, 0.245, 0.090]. Entries
        /// masked to -1e30 underflow to 0. res must be at least as long as logits.
        /// </summary>
        public static float[] Softmax(float[] logits, float[] res)
        {
            float max = logits[0];
            for (int i = 1; i < logits.Length; i++)
            {
                if (max < logits[i])
                    max = logits[i];
            }
            float sum = 0;
            for (int i = 0; i < logits.Length; i++)
            {
                res[i] = Mathf.Exp(logits[i] - max);
                sum += res[i];
            }

            for (int i = 0; i < res.Length; i++)
            {
                res[i] /= sum;
            }
            return res;
        }

        /// <summary>
        /// 必须先初始化后才能使用
        /// </summary>
        /// <returns></returns>
        public static bool Init()
        {
            try
            {
                // This order fixes each hero's HeroConfigSet index. That index is also the
                // position of the hero's logit in hero_logits and its slot in boardState.
                int[] HERO_IDS = new int[]{
                40001, // 乔峰
                30039, // 西夏王
                30038, // 冥王
                30037, // 佛子
                30036, // 西夏国师
                30034, // 岳老三
                30005, // 褚万里
                30035, // 彝人女
                30008, // 参合陂伍长
                20025, // 鸠摩智
                20016, // 虚竹
                20004, // 无崖子
                10002, // 丁春秋
                20013, // 乔三槐
                20019, // 旅猿
                20014, // 段誉
                20005, // 叶二娘
                10004, // 缥缈峰主
                30003, // 马迎春
                20012, // 游坦之
                20011, // 游骥
                20001, // 李秋水
            };
                HeroInfo[] list = new HeroInfo[HERO_IDS.Length];
                for (int i = 0; i < HERO_IDS.Length; i++)
                {
                    list[i] = DT.HeroData.data_get_base[HERO_IDS[i]];
                }
                HeroConfigSet.Init(list);
                // There are five keys per hero, then the extras: 22 heroes give 22 * 5 + 11 = 121
                // names. Slots for ids that HeroConfigSet cannot find stay null at the end of the
                // array and are read as 0.
                feature_names = new string[HERO_IDS.Length * 5 + extra_names.Length];
                int index = 0;
                HeroConfigSet.HeroSetInfo info;
                for (int i = 0; i < HERO_IDS.Length; i++)
                {
                    if (HeroConfigSet.TryGetHeroInfo(HERO_IDS[i], out info))
                    {
                        feature_names[index++] = info.COUNT_KEY;
                        feature_names[index++] = info.STAR_KEY_1;
                        feature_names[index++] = info.STAR_KEY_2;
                        feature_names[index++] = info.STAR_KEY_3;
                        feature_names[index++] = info.STAR_KEY_4;
                    }
                }
                Array.Copy(extra_names, 0, feature_names, index, extra_names.Length);
                // With every hero found this is 110, the first extra slot.
                maxTotalHpIndex = Array.IndexOf(feature_names, "max_total_hp");

                // These buffers are sized once here and reused by every Predict, so Init must run
                // before any Predict.
                boardState = new (int star1_count, int star2_count, int star3_count)[HeroConfigSet.COUNT];
                featuresScaled = new float[feature_names.Length];
                heroProbabilities = new float[HeroConfigSet.COUNT];
                starProbabilities = new float[3];
                heroLogitsMasked = new float[HeroConfigSet.COUNT];
                starLogitsMasked = new float[3];
                UnityEngine.Debug.Log($"BarracudaModel.Init 初始化完成");
                return true;
            }
            catch (System.Exception e)
            {
                UnityEngine.Debug.LogError($"BarracudaModel.Init 初始化失败: {e}");
                return false;
            }
        }

        /// <summary>
        /// 异步加载
        /// </summary>
        /// <param name="callback"></param>
        public static void Load(Action<bool> callback)
        {
            // If the model is already loaded, the callback runs at once and nothing is queued.
            if (Loaded)
            {
                callback?.Invoke(true);
                return;
            }

            if (callback != null)
                linkCallback.Add(callback);
            
            // If a load is already in flight, the callback has been queued and runs when that load
            // ends, so no second loader starts.
            if (loadState == 1)
                return;
            loadState = 1;

            UnityEngine.Debug.Log("开始加载模型文件");
            AssetBatchLoader loader = new AssetBatchLoader();
            loader.AddListener(() => { AfterLoad(loader); });
            loader.LoadAll(new List<AssetBatchElement>{
                new AssetBatchElement(){
                    path = modelPath,
                    holdTime = 10,
                    type = AssetType.Object
                },
                new AssetBatchElement(){
                    path = scalerPath,
                    holdTime = 10,
                    type = AssetType.Object
                }
            });
        }

        private static void AfterLoad(AssetBatchLoader loader)
        {
            bool isSuccess = false;
            try
            {
                // The input name and output list come from the loaded model, and the scaler JSON
                // maps onto ONNXScaler's mean, scale and n_features fields. Any exception here is
                // handled below.
                runtimeModel = ModelLoader.Load(loader.Pop(modelPath) as NNModel);
                inputName = runtimeModel.inputs[0].name;
                outputNames = runtimeModel.outputs.ToArray();
                scaler = JsonConvert.DeserializeObject<ONNXScaler>((loader.Pop(scalerPath) as TextAsset).text);
                loader.DeleteMe();
                loadState = 2;
                UnityEngine.Debug.Log("模型文件加载完成");
                isSuccess = true;
            }
            catch (Exception e)
            {
                UnityEngine.Debug.LogError($"❌ 模型文件加载失败: {e}");
                // Resetting to 0 lets a later Load start a fresh attempt.
                loadState = 0;
            }

            // The list is copied and cleared before invoking, so a callback that calls Load again
            // lands in the new list rather than the one being walked. Every waiting callback gets
            // the same success flag.
            List<Action<bool>> caches = new List<Action<bool>>(linkCallback);
            linkCallback.Clear();
            for (int i = 0; i < caches.Count; i++)
            {
                caches[i].Invoke(isSuccess);
            }
        }

        private static IWorker GetWorker()
        {
            // The worker is created on first use with the Burst CPU backend and kept until
            // Release; after Release, the next Predict creates a new one.
            if (worker == null)
                worker = WorkerFactory.CreateWorker(WorkerFactory.Type.CSharpBurst, runtimeModel);
            return worker;
        }

        /// 预处理：构建缩放后的特征向量
        private static float[] ProcessRowFeatures(Dictionary<string, float> row)
        {
            // Builds the vector in feature_names order into the shared featuresScaled buffer.
            // Names absent from the row, and null slots, become 0.
            for (int i = 0; i < feature_names.Length; i++)
            {
                string featureName = feature_names[i];
                float val = 0;
                if (featureName != null && row.TryGetValue(featureName, out val))
                {
                    featuresScaled[i] = val;
                }
                else
                {
                    // If the row lacks max_total_hp, that slot is filled with hp plus shield from
                    // the row; for example, hp 800 and shield 200 give 1000 before scaling.
                    featuresScaled[i] = 0;
                    // 计算最大的总血量
                    if (i == maxTotalHpIndex)
                    {
                        // 计算当前的总血量
                        if (row.TryGetValue("hp", out val))
                        {
                            featuresScaled[maxTotalHpIndex] += val;
                        }
                        if (row.TryGetValue("shield", out val))
                        {
                            featuresScaled[maxTotalHpIndex] += val;
                        }
                    }
                }
            }
            return featuresScaled;
        }

        private static void StandardizeFeatures(float[] features)
        {
            // Standardizes in place, turning the raw buffer into scaled values.
            scaler.DoTransform(features, features);
        }

        private static (int star1_count, int star2_count, int star3_count)[] BuildBoardState(Dictionary<string, float> row)
        {
            // Slot i belongs to the hero at HeroConfigSet index i and holds that hero's star 1 to
            // 3 counts from the row. Convert.ToInt32 rounds the float counts to the nearest
            // integer, and star 4 counts are not read.
            int count = HeroConfigSet.COUNT;
            HeroConfigSet.HeroSetInfo info;

            for (int i = 0; i < count; i++)
            {
                if (HeroConfigSet.TryGetHeroInfo(HeroConfigSet.GetHeroIdByIndex(i), out info) == true)
                {
                    int star1_count, star2_count, star3_count;
                    star1_count = row.TryGetValue(info.STAR_KEY_1, out float value) ? Convert.ToInt32(value) : 0;
                    star2_count = row.TryGetValue(info.STAR_KEY_2, out value) ? Convert.ToInt32(value) : 0;
                    star3_count = row.TryGetValue(info.STAR_KEY_3, out value) ? Convert.ToInt32(value) : 0;
                    boardState[i].star1_count = star1_count;
                    boardState[i].star2_count = star2_count;
                    boardState[i].star3_count = star3_count;
                }
            }
            return boardState;
        }

        /// <summary>
        /// First builds eligibility flags, then replaces flagged entries with the model's logits
        /// and the rest with -1e30. Hero i is eligible when it has at least two units at any star
        /// level from 1 to 3. Star level s is eligible when any hero has at least two units at s.
        /// The two masks are built independently. For example, one hero with star1 count 2 and
        /// another with star2 count 3 make both heroes and stars 1 and 2 eligible, leaving star 3
        /// masked.
        /// </summary>
        private static void ApplyDynamicMask(
          float[] heroLogits, float[] starLogits, (int star1_count, int star2_count, int star3_count)[] boardState,
          float[] heroLogitsMasked, float[] starLogitsMasked)
        {
            // 清空掩码数组
            for (int i = 0; i < heroLogits.Length; i++) heroLogitsMasked[i] = -1f;
            for (int i = 0; i < starLogits.Length; i++) starLogitsMasked[i] = -1f;

            // 更新掩码
            for (int i = 0; i < boardState.Length; i++)
            {
                var info = boardState[i];
                if (info.star1_count >= 2)
                {
                    heroLogitsMasked[i] = 1f;
                    starLogitsMasked[0] = 1f;
                }
                if (info.star2_count >= 2)
                {
                    heroLogitsMasked[i] = 1f;
                    starLogitsMasked[1] = 1f;
                }
                if (info.star3_count >= 2)
                {
                    heroLogitsMasked[i] = 1f;
                    starLogitsMasked[2] = 1f;
                }
            }
            // This value is low enough that softmax gives these entries 0 and the argmax skips
            // them whenever any entry is unmasked.
            float maskValue = -1e30f;
            // 对logits应用掩码
            for (int i = 0; i < heroLogits.Length; i++)
            {
                heroLogitsMasked[i] = heroLogitsMasked[i] > 0f ? heroLogits[i] : maskValue;
            }
            for (int i = 0; i < starLogits.Length; i++)
            {
                starLogitsMasked[i] = starLogitsMasked[i] > 0f ? starLogits[i] : maskValue;
            }
        }

        /// <summary>
        /// Returns false with a default result if the model is not loaded or any step throws. True
        /// means result is filled, and need_synthesis says whether the gate passed.
        /// </summary>
        public static bool Predict(Dictionary<string, float> row, out ONNXResult result)
        {
            result = default;
            if (!Loaded)
            {
                UnityEngine.Debug.Log("❌ 模型未加载");
                return false;
            }

            try
            {
                // 1. 构建特征（用预分配数组）
                var features = ProcessRowFeatures(row);
                if (features == null)
                {
                    UnityEngine.Debug.LogError("处理特征失败");
                    return false;
                }
                StandardizeFeatures(features);
                // 2. 棋盘状态
                var boardState = BuildBoardState(row);

                // 3. 获取或创建工作器（复用）
                var _worker = GetWorker();

                // 4. 张量创建（保留克隆为单批）
                using var inputTensor = new Tensor(1, features.Length, features, "");
                Stopwatch stopwatch = Stopwatch.StartNew();
                _worker.SetInput(inputName, inputTensor);

                // 5. 模型推理
                _worker.Execute();
                stopwatch.Stop();
                UnityEngine.Debug.Log($"模型推理耗时: {stopwatch.ElapsedMilliseconds} ms");
                // Outputs are read by fixed names; if one is missing, the fallback below is used.
                var heroTensor = _worker.PeekOutput("hero_logits");
                var starTensor = _worker.PeekOutput("star_logits");
                var synthTensor = _worker.PeekOutput("synthesis_prob");

                // The fallbacks are zero logits, and 0.5 for the synthesis probability, which
                // exactly meets the 0.5 threshold below.
                float[] heroLogits = heroTensor != null ? heroTensor.ToReadOnlyArray() : new float[HeroConfigSet.COUNT];
                float[] starLogits = starTensor != null ? starTensor.ToReadOnlyArray() : new float[3];
                float[] synthLogits = synthTensor != null ? synthTensor.ToReadOnlyArray() : new float[1] { 0.5f };
                float synthProb = synthLogits.Length > 0 ? synthLogits[0] : 0.5f;

                // Peeked tensors belong to the worker, which reuses and frees them itself.

                // 6. 动态掩码
                ApplyDynamicMask(heroLogits, starLogits, boardState, heroLogitsMasked, starLogitsMasked);

                // 7. softmax 计算概率
                var heroProbs = Softmax(heroLogitsMasked, heroProbabilities);
                var starProbs = Softmax(starLogitsMasked, starProbabilities);

                // 8. decision
                int heroClass = 0, starClass = 0;
                // The strict > keeps the first index on ties. When every hero is masked, softmax
                // is uniform and index 0 is chosen.
                float maxHero = heroProbs[0], maxStar = starProbs[0];
                for (int i = 1; i < heroProbs.Length; i++)
                    if (heroProbs[i] > maxHero) { maxHero = heroProbs[i]; heroClass = i; }
                for (int i = 1; i < starProbs.Length; i++)
                    if (starProbs[i] > maxStar) { maxStar = starProbs[i]; starClass = i; }

                // 9. 门控阈值判断
                float maxHeroLogit = heroLogitsMasked[0];
                for (int i = 1; i < heroLogitsMasked.Length; i++)
                    if (maxHeroLogit < heroLogitsMasked[i]) maxHeroLogit = heroLogitsMasked[i];

                float maxStarLogit = starLogitsMasked[0];
                for (int i = 1; i < starLogitsMasked.Length; i++)
                    if (maxStarLogit < starLogitsMasked[i]) maxStarLogit = starLogitsMasked[i];
                // The gate uses masked logits. If nothing is eligible, the maximum is -1e30, which
                // is below -5, so need_synthesis is false even though a hero and star are still
                // reported.
                float heroThreshold = -5.0f;    // Hero logit阈值
                float starThreshold = -5.0f;    // Star logit阈值  
                float synthConfidenceThreshold = 0.5f;    // 合成置信度阈值

                bool needSynthesis = true;
                // For example, maxHeroLogit 1.2, maxStarLogit -0.3 and synthProb 0.5 fail no test,
                // because the comparisons are strict, so synthesis is needed; a synthProb of 0.49
                // would turn it off.
                if (maxHeroLogit < heroThreshold || maxStarLogit < starThreshold || synthProb < synthConfidenceThreshold)
                {
                    // 置信度过低, 不进行合成
                    needSynthesis = false;
                }

                var id = HeroConfigSet.GetHeroIdByIndex(heroClass); // 读表转id
                // Class index 0 means star 1.
                var star = starClass + 1;   // +1读表转星级
                string heroName = HeroConfigSet.GetHeroName(id);
                // Confidences are percentages: a top probability of 0.665 becomes 66.5.
                float confidence = maxHero * 100f;
                result = new ONNXResult
                {
                    need_synthesis = needSynthesis,
                    synthesis_confidence = synthProb * 100f,
                    hero_id = id,
                    hero_name = heroName,
                    star_level = star,
                    hero_confidence = confidence
                };
                return true;
            }
            catch (Exception e)
            {
                UnityEngine.Debug.Log("推理失败: " + e.Message);
                UnityEngine.Debug.LogError($"❌ 推理失败: {e}");
                return false;
            }
        }

        public static void Release()
        {
            // Frees only the worker. The model and loadState stay, so Predict keeps working and
            // builds a new worker.
            if (worker != null)
            {
                worker.Dispose();
                worker = null;
            }
        }

    }
}
