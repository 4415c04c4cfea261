/*
 * Guide step record from one table row: a name, plus scene, step, type, tile and item ids that are
 * all parsed as integers.
 */
using System;
using System.Collections.Generic;
namespace VeltaVan
{
    /// <summary> 引导数据逻辑处理 </summary>
    [Serializable]
    public class SGGuide : DataBase
    {
        public string Name { get; private set; }
        public int SceneID { get; private set; }
        public int GuideStep { get; private set; }
        public int GuideType { get; private set; }
        public int LandID { get; private set; }
        public int ItemID { get; private set; }


        /// <summary> 通过数据行初始化 </summary> <param name="data">数据行</param>
        public override void InitData(Dictionary<string, string> data)
        {
            // A missing key or a non-numeric id throws; a null cell parses to 0.
            ID = Convert.ToInt32(data["ID"]);
            Name = data["Name"];
            SceneID = Convert.ToInt32(data["SceneID"]);
            // Steps keep whatever order and values the table holds; nothing here sorts or checks
            // them.
            GuideStep = Convert.ToInt32(data["GuideStep"]);
            GuideType = Convert.ToInt32(data["GuideType"]);
            LandID = Convert.ToInt32(data["LandID"]);
            ItemID = Convert.ToInt32(data["ItemID"]);
        }
    }
}
