/*
 * Wraps one incoming message whose data_type chooses which payload is filled: a BD list for "bd",
 * a HeroGameState for "state", and nothing extra for "result". It is built either from a Lua table
 * through CreateFromLuaTable or from JSON through the nested converter, which also reads an
 * optional decision. Writing JSON is not supported.
 */
using Game.Bussiness;
using Game.Logic;
using LuaInterface;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;

namespace Game.Bussiness
{
    [JsonConverter(typeof(InputDataShell.InputDataShellConvertor))]
    public class InputDataShell
    {
        // 数据类型: state(状态), result(AI回复), bd
        public string dataType;
        // AI的回复，仅对dataType==result有效
        public string result;
        // BD列表，仅对dataType==bd有效
        public BDItem[] bds;
        // 游戏状态, 仅对dataType==state有效
        public HeroGameState state;
        // AI成功解析出来的AI回复数据
        public AIDecision decision;

        public InputDataShell(string dataType)
        {
            this.dataType = dataType;
            result = null;
            bds = null;
            state = null;
        }

        public static InputDataShell CreateFromLuaTable(LuaInterface.LuaTable luaTable)
        {
            InputDataShell ret = new InputDataShell(luaTable["data_type"].ToString());
            // Any other data_type leaves every payload null; on the Lua path, result and decision
            // are never filled.
            switch (ret.dataType)
            {
                case "bd":
                    // bd_list sits at the top level of the message table, whereas the state
                    // payload sits under data.
                    ret.bds = BDItem.CreateArrayFromLuaTable(luaTable, "bd_list");
                    break;
                case "state":
                    ret.state = HeroGameState.CreateFromLuaTable((LuaInterface.LuaTable)luaTable["data"]);
                    break;
            }
            return ret;
        }

        public class InputDataShellConvertor : JsonConverter<InputDataShell>
        {
            public override InputDataShell ReadJson(JsonReader reader, Type objectType, InputDataShell existingValue, bool hasExistingValue, JsonSerializer serializer)
            {
                JToken jObj = JToken.Load(reader);
                InputDataShell dataShell = new InputDataShell(jObj.SelectToken("data_type").Value<string>());
                switch (dataShell.dataType)
                {
                    case "state":
                        var jHero = jObj.SelectToken("data");
                        // Plain ToObject fills absent numeric fields with zero, not the -1 the Lua
                        // path uses.
                        dataShell.state = jHero.ToObject<HeroGameState>();
                        break;
                    case "bd":
                        JToken jBD = jObj.SelectToken("bd_list");
                        dataShell.bds = jBD.ToObject<BDItem[]>();
                        break;
                    case "result":
                        break;
                }

                // decision is read for every data_type and stays null when the key is absent.
                JToken jDecision = jObj.SelectToken("decision");
                if (jDecision != null)
                {
                    dataShell.decision = jDecision.ToObject<AIDecision>();
                }
                return dataShell;
            }

            public override void WriteJson(JsonWriter writer, InputDataShell value, JsonSerializer serializer)
            {
                throw new NotSupportedException();
            }
        }

    }
}
