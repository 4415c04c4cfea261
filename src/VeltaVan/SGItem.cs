/*
 * Item record from one table row. Name, description, asset URL, guide image, wand button and mouse
 * magic stay text, while type, scene, layer, position, Y offset and hint id become integers
 * alongside the ID.
 */
using System;
using System.Collections.Generic;
namespace VeltaVan
{
    /// <summary> 道具数据逻辑处理 </summary>
    [Serializable]
    public class SGItem : DataBase
    {
        #region 自定义

        public string Name { get; private set; }
        public int Type { get; private set; }
        public string Describe { get; private set; }
        public int SceneID { get; private set; }
        public int Layer { get; private set; }
        public int LandPosition { get; private set; }
        public string URL { get; private set; }
        public string GuideImage { get; private set; }
        public string WandButton { get; private set; }
        public string MouseMagic { get; private set; }
        public int OffsetYAxis { get; private set; }
        public int HintId { get; private set; }

        #endregion

        /// <summary> 通过数据行初始化 </summary> <param name="data">数据行</param>
        public override void InitData(Dictionary<string, string> data)
        {
            // Every column must be present, and integer cells must hold digits or be null, which
            // gives 0; otherwise Convert throws partway through.
            ID = Convert.ToInt32(data["ID"]);
            Name = data["Name"];
            Type = Convert.ToInt32(data["Type"]);
            Describe = data["Describe"];
            SceneID = Convert.ToInt32(data["SceneID"]);
            Layer = Convert.ToInt32(data["Layer"]);
            LandPosition = Convert.ToInt32(data["LandPosition"]);
            URL = data["URL"];
            GuideImage = data["GuideImage"];
            WandButton = data["WandButton"];
            MouseMagic = data["MouseMagic"];
            OffsetYAxis = Convert.ToInt32(data["OffsetYAxis"]);
            HintId = Convert.ToInt32(data["HintId"]);
        }
    }
}
