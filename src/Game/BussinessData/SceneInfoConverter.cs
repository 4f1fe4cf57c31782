/*
 * Builds a SceneInfo from a scene JSON object, reading each field by JSONPath in a fixed order:
 * gates, counter groups, lines with their vector lists, scene numbers, map-only values, then
 * cells. All reading sits in one try block. SelectToken returns null for a missing path, and the
 * ToObject call on it throws, so the first missing or mistyped field ends parsing. Fields read
 * before that point keep their values, later ones stay default, and the partly filled object is
 * still returned after the exception is logged.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Game.BussinessData
{
    public class SceneInfoConverter : JsonConverter
    {
        /// <summary>
        /// Claims every type, and ReadJson always builds a SceneInfo whatever objectType it is
        /// asked for.
        /// </summary>
        public override bool CanConvert(Type objectType)
        {
            return true;
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            SceneInfo sceneDict = new SceneInfo();

            try
            {
                JObject jObj = JObject.Load(reader);
                var gateEnterToken = jObj.SelectToken("$.gateEnter");
                var intArr = gateEnterToken.ToObject<int[]>();
                sceneDict.gateEnter = new Dictionary<int, int>();
                // Array positions become 1-based keys: [5, 7] becomes {1: 5, 2: 7}.
                for (int i = 0; i < intArr.Length; i++)
                {
                    sceneDict.gateEnter[i + 1] = intArr[i];
                }

                var gateExitToken = jObj.SelectToken("$.gateExit");
                sceneDict.gateExit = gateExitToken.ToObject<int[]>();

                var gateFlyEnterToken = jObj.SelectToken("$.gateFlyEnter");
                sceneDict.gateFlyEnter = gateFlyEnterToken.ToObject<int[]>();

                var hideEnterEffectToken = jObj.SelectToken("$.hideEnterEffect");
                sceneDict.hideEnterEffect = hideEnterEffectToken.ToObject<int[]>();

                // A single dot keeps the search at the root; "$..effects" would also match each
                // counter's effects, and SelectToken throws when a path matches more than one
                // token.
                var effectsToken = jObj.SelectToken("$.effects");
                sceneDict.effects = effectsToken.ToObject<int[]>();

                // 计数器组
                var counterToken = jObj.SelectToken("$..counters");
                foreach (var childToken in counterToken)
                {
                    var timeSceneCounterInfo = new SceneCounterInfo();
                    // Each counter is read relative to its own child token, so the values come
                    // from that counter entry.
                    timeSceneCounterInfo.effects = childToken.SelectToken("$.effects").ToObject<int[]>();
                    timeSceneCounterInfo.maxTime = childToken.SelectToken("$..maxTime").ToObject<int>();
                    timeSceneCounterInfo.preCounter = childToken.SelectToken("$..preCounter").ToObject<int>();
                    timeSceneCounterInfo.isForce = childToken.SelectToken("$..isForce").ToObject<bool>();
                    // Counters, lines, vectors and cells are appended to lists already on the
                    // objects, so their order follows the JSON arrays.
                    sceneDict.counters.Add(timeSceneCounterInfo);
                }

                var linesToken = jObj.SelectToken("$..lines");
                foreach (var childToken in linesToken)
                {
                    var timeSceneLineInfo = new SceneLineInfo();
                    timeSceneLineInfo.baseId = childToken.SelectToken("$..baseId").ToObject<int>();
                    timeSceneLineInfo.isAir = childToken.SelectToken("$..isAir").ToObject<bool>();

                    // vecList is searched inside the current line only, and each vector is added
                    // to that line's list before the line joins sceneDict.lines.
                    var vecListToken = childToken.SelectToken("$..vecList");
                    foreach (var vecToken in vecListToken)
                    {
                        var timeSceneVecInfo = new SceneVecInfo();
                        timeSceneVecInfo.index = vecToken.SelectToken("$..index").ToObject<int>();
                        timeSceneVecInfo.type = vecToken.SelectToken("$..type").ToObject<int>();
                        timeSceneVecInfo.time = vecToken.SelectToken("$..time").ToObject<int>();
                        timeSceneLineInfo.vecList.Add(timeSceneVecInfo);
                    }
                    sceneDict.lines.Add(timeSceneLineInfo);
                }

                var gatesToken = jObj.SelectToken("$..gates");
                sceneDict.gates = gatesToken.ToObject<int[]>();

                // 场景相关数值
                var mapModelIdToken = jObj.SelectToken("$..mapModelId");
                sceneDict.mapModelId = mapModelIdToken.ToObject<int>();

                var sceneConfigIdToken = jObj.SelectToken("$..sceneConfigId");
                sceneDict.sceneConfigId = sceneConfigIdToken.ToObject<int>();

                var highlandHeightToken = jObj.SelectToken("$..highlandHeight");
                sceneDict.highlandHeight = highlandHeightToken.ToObject<int>();

                var cellStartXToken = jObj.SelectToken("$..cellStartX");
                sceneDict.cellStartX = cellStartXToken.ToObject<int>();

                var cellStartYToken = jObj.SelectToken("$..cellStartY");
                sceneDict.cellStartY = cellStartYToken.ToObject<int>();

                var cellStartZToken = jObj.SelectToken("$..cellStartZ");
                sceneDict.cellStartZ = cellStartZToken.ToObject<int>();

                var cameraEffectIdToken = jObj.SelectToken("$..cameraEffectId");
                sceneDict.cameraEffectId = cameraEffectIdToken.ToObject<int>();

                var counterIdToken = jObj.SelectToken("$..counterId");
                sceneDict.counterId = counterIdToken.ToObject<int>();

                var cellSizeToken = jObj.SelectToken("$..cellSize");
                sceneDict.cellSize = cellSizeToken.ToObject<int>();

                // 场景为地图时才会有
                var baseIdToken = jObj.SelectToken("$.baseId");
                sceneDict.baseId = baseIdToken.ToObject<int>();

                var atkGridIndexToken = jObj.SelectToken("$..atkGridIndex");
                sceneDict.atkGridIndex = atkGridIndexToken.ToObject<int>();

                var eventsToken = jObj.SelectToken("$..events");
                sceneDict.events = eventsToken.ToObject<int[]>();

                // Cells are read from the root "cells" array with single-dot paths inside each
                // entry.
                var cellsToken = jObj.SelectToken("$.cells");
                foreach (var childToken in cellsToken)
                {
                    var cellInfo = new SceneCellInfo();
                    cellInfo.baseId = childToken.SelectToken("$.baseId").ToObject<int>();

                    var cellHeightToken = childToken.SelectToken("$.cellHeight");
                    // cellHeight is the only value tested for absence: a cell without it keeps the
                    // default height instead of ending the parse.
                    if (cellHeightToken != null)
                    {
                        cellInfo.cellHeight = cellHeightToken.ToObject<int>();
                    }

                    cellInfo.logicType = childToken.SelectToken("$.logicType").ToObject<int>();
                    cellInfo.canWalk = childToken.SelectToken("$.canWalk").ToObject<bool>();
                    cellInfo.setType = childToken.SelectToken("$.setType").ToObject<int>();
                    sceneDict.cells.Add(cellInfo);
                }
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }

            return sceneDict;
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            // Writing is unsupported and throws.
            throw new NotSupportedException();
        }
    }
}
