/*
 * Cutscene record built from one table row: two integer columns and fifteen text columns naming
 * the background, six animations, five sounds and two ACH values. InitData fills every property by
 * exact column name, and the setters are private, so a row is the only way to fill it.
 */
using System;
using System.Collections.Generic;
namespace VeltaVan
{
    /// <summary> CG动画数据逻辑处理 </summary>
    [Serializable]
    public class CGAnimation_Data : DataBase
    {
        public int TalkEventID { get; private set; }
        public string CGName { get; private set; }
        public string CG_BG_Name { get; private set; }
        public string CG1Ani_Name_JT { get; private set; }
        public string CG2Ani_Name_CY { get; private set; }
        public string CG_Sound_CY { get; private set; }

        public string CG3Ani_Name_LT { get; private set; }
        public string CG_Sound_LT { get; private set; }

        public string CG4Ani_Name_YT { get; private set; }
        public string CG_Sound_YT { get; private set; }

        public string CG5Ani_Name_SH { get; private set; }
        public string CG_Sound_SH { get; private set; }

        public string CG6Ani_Name_ALL { get; private set; }
        public string CG_Sound_ALL { get; private set; }

        public string ACH_SE { get; private set; }
        public string ACH_CON { get; private set; }


        /// <summary> 通过数据行初始化 </summary> <param name="data">数据行</param>
        public override void InitData(Dictionary<string, string> data)
        {
            // Each key must exist or the indexer throws KeyNotFoundException. Convert.ToInt32
            // turns a null cell into 0 but throws on blank or non-numeric text, leaving the record
            // partly filled.
            ID = Convert.ToInt32(data["ID"]);
            TalkEventID = Convert.ToInt32(data["TalkEventID"]);
            CGName = data["CGName"];
            CG_BG_Name = data["CG_BG_Name"];
            // The first animation has no paired sound column; the next five each have one.
            CG1Ani_Name_JT = data["CG1Ani_Name_JT"];
            CG2Ani_Name_CY = data["CG2Ani_Name_CY"];
            CG_Sound_CY = data["CG_Sound_CY"];
            CG3Ani_Name_LT = data["CG3Ani_Name_LT"];
            CG_Sound_LT = data["CG_Sound_LT"];
            CG4Ani_Name_YT = data["CG4Ani_Name_YT"];
            CG_Sound_YT = data["CG_Sound_YT"];
            CG5Ani_Name_SH = data["CG5Ani_Name_SH"];
            CG_Sound_SH = data["CG_Sound_SH"];
            CG6Ani_Name_ALL = data["CG6Ani_Name_ALL"];
            CG_Sound_ALL = data["CG_Sound_ALL"];

            ACH_SE = data["ACH_SE"];
            ACH_CON = data["ACH_CON"];

        }
    }
}
