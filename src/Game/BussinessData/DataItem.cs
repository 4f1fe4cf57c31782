/*
 * Item table rows keyed by item id in DataItem.data_get, each row giving a name, an icon id and a
 * client-side item type.
 */
using System.Collections.Generic;
using Game.Bussiness;
using Newtonsoft.Json;

namespace Game.BussinessData
{

    public class ItemDataInfo
    {
        public int id;
        public string name;
        public int icon;
        public BackpackEumn.ItemClientType cli_type;
    }

    public class DataItem : ITableData
    {
        public Dictionary<int, ItemDataInfo> data_get;
    }
}
