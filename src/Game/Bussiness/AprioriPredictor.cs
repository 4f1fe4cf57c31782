/*
 * Suggests which integer options to add to a current selection, using association rules and
 * frequent itemsets loaded from a JSON file. LoadData must run first, because PredictBdExtensions
 * returns null until data is set. Prediction runs in three stages. First, rules whose antecedent
 * overlaps the selection score the items in their consequent. Then, if fewer than topN options are
 * found, larger frequent itemsets containing the whole selection add options, and after that items
 * ranked by their own support do. Each option appears at most once, and the merged list is sorted
 * by composite_score and cut to topN.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using System.IO;

namespace Game.Bussiness
{
    /// <summary>
    /// 基于关联规则和频繁项集的智能预测系统
    /// 使用Apriori算法生成的频繁项集和关联规则来预测下一个BD组合
    /// </summary>
    public class AprioriPredictor
    {
        /// <summary>
        /// Set only by LoadData. If reading or parsing throws, the previous value stays in place.
        /// </summary>
        private BDCombinationData data;
        
        /// <summary>
        /// BD组合数据结构
        /// </summary>
        public class BDCombinationData
        {
            /// <summary>
            /// Used as the denominator in PredictFromGlobalFrequency. A value of zero or less gives
            /// every item there a confidence of 0.
            /// </summary>
            public int total_transactions;
            /// <summary>
            /// The outer key is an itemset length written as a decimal string, such as "2". The
            /// inner key is the itemset's items joined by commas, and its value is the support
            /// count.
            /// </summary>
            public Dictionary<string, Dictionary<string, int>> frequent_itemsets;
            /// <summary>
            /// Each rule's antecedent and consequent are comma-separated item strings, in the same
            /// form as the frequent_itemsets keys.
            /// </summary>
            public List<AssociationRule> association_rules;
        }

        /// <summary>
        /// 关联规则结构
        /// </summary>
        public class AssociationRule
        {
            public string antecedent;
            public string consequent;
            /// <summary>
            /// Multiplied by the antecedent match ratio before a rule contributes to a candidate's
            /// score.
            /// </summary>
            public float confidence;
        }

        /// <summary>
        /// 预测结果
        /// </summary>
        public class PredictionResult
        {
            public int bd_option;
            public float confidence;
            public float composite_score;
            /// <summary>
            /// Filled in only for rule-based results. Results from the itemset and global fallbacks
            /// leave it at 0.
            /// </summary>
            public int rule_count;
        }

        /// <summary>
        /// 候选分数跟踪
        /// </summary>
        private class CandidateScore
        {
            /// <summary>
            /// One entry is added per contributing rule, to both lists at the same time, so
            /// ruleCount always equals their length.
            /// </summary>
            public List<float> confidenceScores = new List<float>();
            public List<float> matchRatios = new List<float>();
            public int ruleCount;
        }

        /// <summary>
        /// 加载BD组合数据
        /// </summary>
        public void LoadData(string jsonPath)
        {
            // Both file and JSON errors are logged and swallowed, so the caller cannot tell from
            // this call whether loading succeeded.
            try
            {
                string jsonContent = File.ReadAllText(jsonPath);
                data = JsonConvert.DeserializeObject<BDCombinationData>(jsonContent);
            }
            catch (Exception e)
            {
                PrintUtils.LogError($"加载BD组合数据失败: {e}");
            }
        }

        /// <summary>
        /// 解析itemset字符串为字符串数组
        /// </summary>
        private string[] ParseItemset(string itemsetStr)
        {
            // Every comma-separated piece is kept, so an empty string gives one empty entry. Later
            // code skips pieces that int.TryParse rejects.
            return itemsetStr.Split(',');
        }

        /// <summary>
        /// 将字符串数组转换为itemset字符串
        /// </summary>
        private string ItemsetToString(string[] itemset)
        {
            // The inverse of ParseItemset, with no spaces added. Lookups built with it only match
            // keys stored in exactly that form.
            return string.Join(",", itemset);
        }

        /// <summary>
        /// 基于关联规则预测下一个最可能的BD组合
        /// </summary>
        /// <param name="currentBdList">当前已选择的BD组合</param>
        /// <param name="topN">返回前N个候选</param>
        /// <returns>预测结果列表（按综合分数降序排列）</returns>
        public List<PredictionResult> PredictBdExtensions(List<int> currentBdList, int topN = 10)
        {
            if (data == null || currentBdList == null || currentBdList.Count == 0)
            {
                return null;
            }

            // Used for membership tests only. Repeated values collapse here, although
            // currentBdList.Count still counts them.
            var currentSet = new HashSet<int>(currentBdList);
            var results = new List<PredictionResult>();

            // 第一步：基于关联规则进行预测
            var candidateScores = new Dictionary<int, CandidateScore>();

            if (data.association_rules != null)
            {
                foreach (var rule in data.association_rules)
                {
                    // 解析规则的前件和后件
                    var antecedent = ParseItemset(rule.antecedent);
                    var consequent = ParseItemset(rule.consequent);

                    // 检查前件是否与当前组合匹配
                    int matchedItems = 0;
                    // Pieces that are not numbers still count toward antecedent.Length but can
                    // never match.
                    foreach (var item in antecedent)
                    {
                        if (int.TryParse(item, out int itemValue) && currentSet.Contains(itemValue))
                        {
                            matchedItems++;
                        }
                    }

                    // Partial matches are accepted. For example, with antecedent "3,7" and current
                    // {3,9}, one of two items matches, so the ratio is 0.5. A rule confidence of
                    // 0.8 then gives a score of 0.4.
                    if (matchedItems > 0)
                    {
                        // 计算匹配度
                        float matchRatio = (float)matchedItems / antecedent.Length;

                        // 提取后件中不在当前组合中的项
                        var newItems = new List<int>();
                        foreach (var item in consequent)
                        {
                            // Consequent items the selection already holds are skipped, so only
                            // new options get scored.
                            if (int.TryParse(item, out int itemValue) && !currentSet.Contains(itemValue))
                            {
                                newItems.Add(itemValue);
                            }
                        }

                        // 为每个新项累积分数
                        foreach (var newItem in newItems)
                        {
                            // Entries are created lazily, the first time a rule proposes the item.
                            if (!candidateScores.ContainsKey(newItem))
                            {
                                candidateScores[newItem] = new CandidateScore();
                            }

                            // 分数 = 规则置信度 × 匹配度
                            float score = rule.confidence * matchRatio;
                            candidateScores[newItem].confidenceScores.Add(score);
                            candidateScores[newItem].matchRatios.Add(matchRatio);
                            candidateScores[newItem].ruleCount++;
                        }
                    }
                }
            }

            // 聚合候选结果
            foreach (var kvp in candidateScores)
            {
                int candidate = kvp.Key;
                var scores = kvp.Value;

                // This is always true, since an entry only exists after one score has been added
                // to it.
                if (scores.ruleCount > 0)
                {
                    float maxConfidence = scores.confidenceScores.Max();
                    float avgMatchRatio = scores.matchRatios.Average();
                    // Weights the best rule at 70% and the average overlap at 30%. Scores [0.4,
                    // 0.6] with ratios [0.5, 1.0] give 0.6×0.7 + 0.75×0.3 = 0.645.
                    float compositeScore = maxConfidence * 0.7f + avgMatchRatio * 0.3f;

                    results.Add(new PredictionResult
                    {
                        bd_option = candidate,
                        confidence = maxConfidence,
                        composite_score = compositeScore,
                        rule_count = scores.ruleCount
                    });
                }
            }

            // 如果找到的候选不足，尝试从频繁项集中补充
            if (results.Count < topN)
            {
                // Only options not already found by a rule are added, so a rule score takes
                // priority. Duplicates inside frequentCandidates itself are skipped as well.
                var frequentCandidates = PredictFromFrequentItemsets(currentBdList, topN);
                var existingBds = new HashSet<int>(results.Select(p => p.bd_option));

                foreach (var fc in frequentCandidates)
                {
                    if (existingBds.Add(fc.bd_option))
                    {
                        results.Add(fc);
                    }
                }
            }

            // 如果仍然不足，从总体频繁项集中提取
            if (results.Count < topN)
            {
                // Global candidates are already unique, so only options present before this stage
                // need checking.
                var globalCandidates = PredictFromGlobalFrequency(currentBdList, topN);
                var existingBds = new HashSet<int>(results.Select(p => p.bd_option));

                foreach (var bd in globalCandidates)
                {
                    if (!existingBds.Contains(bd.bd_option))
                    {
                        results.Add(bd);
                    }
                }
            }

            // 按综合分数降序排序，取前topN
            results = results.OrderByDescending(p => p.composite_score).ToList();
            // Rule scores and fallback confidences are sorted together on one scale. A topN of
            // zero or less yields an empty list.
            return results.Take(topN).ToList();
        }

        /// <summary>
        /// 从频繁项集中预测下一个BD
        /// </summary>
        private List<PredictionResult> PredictFromFrequentItemsets(List<int> currentBdList, int topN)
        {
            var currentSet = new HashSet<int>(currentBdList);
            var results = new List<PredictionResult>();

            // With no itemsets, this fallback contributes nothing.
            if (data.frequent_itemsets == null)
            {
                return results;
            }

            // 查找更大长度的频繁项集
            foreach (var kvp in data.frequent_itemsets)
            {
                // Only itemsets strictly longer than the selection can add an item. Length keys
                // that are not numbers are skipped.
                if (int.TryParse(kvp.Key, out int itemsetLen) && itemsetLen > currentBdList.Count)
                {
                    foreach (var itemsetEntry in kvp.Value)
                    {
                        var itemset = ParseItemset(itemsetEntry.Key);
                        int support = itemsetEntry.Value;

                        // 检查当前组合是否是这个频繁项集的子集
                        bool isSubset = true;
                        // Linear subset test: each selected value must appear among the itemset's
                        // parsed pieces.
                        foreach (var item in currentBdList)
                        {
                            bool found = false;
                            foreach (var setItem in itemset)
                            {
                                if (int.TryParse(setItem, out int setItemVal) && setItemVal == item)
                                {
                                    found = true;
                                    break;
                                }
                            }
                            if (!found)
                            {
                                isSubset = false;
                                break;
                            }
                        }

                        if (isSubset)
                        {
                            // 提取新添加的项
                            var newItems = new List<int>();
                            foreach (var item in itemset)
                            {
                                if (int.TryParse(item, out int itemValue) && !currentSet.Contains(itemValue))
                                {
                                    newItems.Add(itemValue);
                                }
                            }

                            foreach (var newItem in newItems)
                            {
                                // Computed once per new item, with the same result each time. It
                                // is the support of the selection itself, looked up in the order
                                // it was given.
                                int sourceItemsetSupport = GetItemsetSupport(currentBdList);
                                // The confidence is the superset's support over the selection's
                                // support. For example, "3,7,9" with support 20 and [3,7] with
                                // support 50 give 9 a confidence of 0.4. If the selection is not
                                // found, the confidence is 0.
                                float confidence = sourceItemsetSupport > 0 
                                    ? (float)support / sourceItemsetSupport 
                                    : 0f;

                                // The same option can be added here by several itemsets. The
                                // caller keeps only the first one it meets.
                                results.Add(new PredictionResult
                                {
                                    bd_option = newItem,
                                    confidence = confidence,
                                    composite_score = confidence
                                });
                            }
                        }
                    }
                }
            }

            return results;
        }

        /// <summary>
        /// 从全局频繁项集中预测
        /// </summary>
        private List<PredictionResult> PredictFromGlobalFrequency(List<int> currentBdList, int topN)
        {
            var currentSet = new HashSet<int>(currentBdList);
            var results = new List<PredictionResult>();

            if (data.frequent_itemsets == null)
            {
                return results;
            }

            // itemStats holds each item's highest support across all lengths, and allItems records
            // which items have been seen.
            var itemStats = new Dictionary<int, int>();
            var allItems = new HashSet<int>();

            // 统计所有项的频繁度
            foreach (var kvp in data.frequent_itemsets)
            {
                foreach (var itemsetEntry in kvp.Value)
                {
                    var itemset = ParseItemset(itemsetEntry.Key);
                    int support = itemsetEntry.Value;

                    foreach (var item in itemset)
                    {
                        if (int.TryParse(item, out int itemValue))
                        {
                            if (!allItems.Contains(itemValue))
                            {
                                allItems.Add(itemValue);
                                itemStats[itemValue] = 0;
                            }
                            // An item's support is the largest of the itemsets holding it, which
                            // is that of the item alone, so it never exceeds total_transactions.
                            itemStats[itemValue] = Math.Max(itemStats[itemValue], support);
                        }
                    }
                }
            }

            // 计算每个项的置信度（频繁度）
            foreach (var item in allItems)
            {
                // Items already selected are never suggested again.
                if (!currentSet.Contains(item))
                {
                    int frequency;
                    if (!itemStats.TryGetValue(item, out frequency))
                    {
                        frequency = 0;
                    }
                    // For example, support 30 with 200 transactions gives a confidence of 0.15.
                    float confidence = data.total_transactions > 0 
                        ? (float)frequency / data.total_transactions 
                        : 0f;
                    results.Add(new PredictionResult
                    {
                        bd_option = item,
                        confidence = confidence,
                        composite_score = confidence
                    });
                }
            }

            results = results.OrderByDescending(p => p.composite_score).ToList();
            // Sorted and truncated here, so the caller receives at most topN items from this
            // stage.
            return results.Take(topN).ToList();
        }

        /// <summary>
        /// 获取项集的支持度
        /// </summary>
        private int GetItemsetSupport(List<int> itemset)
        {
            // The length picks the outer bucket, such as "2" for two items.
            int length = itemset.Count;
            string lenKey = length.ToString();

            if (data.frequent_itemsets != null && data.frequent_itemsets.TryGetValue(lenKey, out var itemsetDict))
            {
                // The list is joined in the order given, so [7,3] will not find a stored key
                // "3,7".
                var itemsetStr = ItemsetToString(itemset.Select(i => i.ToString()).ToArray());
                if (!itemsetDict.TryGetValue(itemsetStr, out var support))
                {
                    // A missing itemset reports 0, which PredictFromFrequentItemsets turns into a
                    // confidence of 0.
                    return 0;
                }
                
                return support;
            }

            return 0;
        }
    }
}
