/*
 * Holds one map row: its name, owning scene id and grid height and width, filled by InitData from
 * a column-name-to-string dictionary.
 */
namespace VeltaVan
{
    /// <summary>
    /// 关卡地图静态数据模版类 
    /// 勿动
    /// </summary>
    public class SGMap : DataBase
    {
        /// <summary>
        /// 名称
        /// </summary>
        public string Name { get; private set; }
        /// <summary>
        /// 场景id
        /// </summary>
        public int SceneID { get; private set; }
        /// <summary>
        /// 魔方地图高度
        /// </summary>
        public int HeightID { get; private set; }
        /// <summary>
        /// 魔方地图宽度
        /// </summary>
        public int WidthID { get; private set; }
        /// <summary>
        /// Every number goes through Convert.ToInt32, so an absent column or a non-numeric cell
        /// throws and leaves the fields read before it set.
        /// </summary>
        public override void InitData(System.Collections.Generic.Dictionary<string, string> data)
        {
            ID = System.Convert.ToInt32(data["ID"]);
            Name = data["Name"];
            SceneID = System.Convert.ToInt32(data["SceneID"]);
            HeightID = System.Convert.ToInt32(data["HeightID"]);
            WidthID = System.Convert.ToInt32(data["WidthID"]);
        }
    }
}
