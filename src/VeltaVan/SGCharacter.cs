/*
 * Character record filled from one table row. Name, description, asset URL and guide image stay
 * text, and eleven columns, among them HP, speed, scene, layer, position, direction, route, Y
 * offset and hint id, are parsed as integers.
 */
using System;
using System.Collections.Generic;
namespace VeltaVan
{
    /// <summary> 角色数据逻辑处理 </summary>
    [Serializable]
    public class SGCharacter : DataBase
    {
        #region 自定义
        public string Name { get; private set; }
        public int HP { get; private set; }
        public int Speed { get; private set; }
        public string Describe { get; private set; }
        public int SceneID { get; private set; }
        public int Layer { get; private set; }
        public int Type { get; private set; }
        public int LandPosition { get; private set; }
        public int Direction { get; private set; }
        public string URL { get; private set; }
        public int Route { get; private set; }
        public string GuideImage { get; private set; }
        public int OffsetYAxis { get; private set; }
        public int HintId { get; private set; }
        #endregion

        /// <summary> 通过数据行初始化 </summary> <param name="data">数据行</param>
        public override void InitData(Dictionary<string, string> data)
        {
            // Columns are read by exact key, so a missing column throws. A non-numeric integer
            // cell throws FormatException and leaves the record partly filled, because the earlier
            // properties are already set.
            ID = Convert.ToInt32(data["ID"]);
            Name = data["Name"];
            HP = Convert.ToInt32(data["HP"]);
            Speed = Convert.ToInt32(data["Speed"]);
            Describe = data["Describe"];
            SceneID = Convert.ToInt32(data["SceneID"]);
            Layer = Convert.ToInt32(data["Layer"]);
            // Type stays a raw integer; it is not mapped to entity types here.
            Type = Convert.ToInt32(data["Type"]);
            LandPosition = Convert.ToInt32(data["LandPosition"]);
            Direction = Convert.ToInt32(data["Direction"]);
            URL = data["URL"];
            Route = Convert.ToInt32(data["Route"]);
            GuideImage = data["GuideImage"];
            OffsetYAxis = Convert.ToInt32(data["OffsetYAxis"]);
            HintId = Convert.ToInt32(data["HintId"]);
        }
    }
}
