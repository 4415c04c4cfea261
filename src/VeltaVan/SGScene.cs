/*
 * Holds one scene row: its map id, a hidden-level flag, the talk event ids used at entry and at
 * the end, camera and background placement numbers, and the map, background, music and achievement
 * names. InitData reads each column by exact name. It converts the numeric ones with
 * Convert.ToInt32 and keeps URLMAP, URLBG, SoundName and AchieveName as raw strings.
 */
using System.Collections.Generic;
using UnityEngine;
namespace VeltaVan
{
    /// <summary>
    /// 场景数据模块
    /// </summary>
    public class SGScene : DataBase
    {
        /// <summary>
        /// 关卡名字
        /// </summary>
        public string Name { get; private set; }
        /// <summary>
        /// 魔方地图ID
        /// </summary>
        public int MapID { get; private set; }
        /// <summary>
        /// 隐藏关卡
        /// </summary>
        public int HideLevel { get; private set; }
        /// <summary>
        /// 出生/进入剧情对白
        /// </summary>
        public int TalkEventID { get; private set; }
        /// <summary>
        /// 结束剧情对白
        /// </summary>
        public int TalkEventID2 { get; private set; }

        /// <summary>
        /// 背景裁剪信息
        /// </summary>
        public int CameraScaleSize { get; private set; }
        /// <summary>
        /// URLMAP
        /// </summary>
        public string URLMAP { get; private set; }
        
        /// <summary>
        /// URLBG
        /// </summary>
        public string URLBG { get; private set; }
        
        /// <summary>
        /// 背景图X坐标
        /// </summary>
        public int MapBGX { get; private set; }
        /// <summary>
        /// 背景图Y坐标
        /// </summary>
        public int MapBGY { get; private set; }
        
        /// <summary>
        /// 背景音乐
        /// </summary>
        public string SoundName { get; private set; }

        public string AchieveName { get; private set; }

        /// <summary>
        /// Assignments run in column order, so the first missing key or unparsable number throws
        /// and leaves every later property at its previous value.
        /// </summary>
        public override void InitData(Dictionary<string, string> data)
        {
            ID = System.Convert.ToInt32(data["ID"]);
            Name = data["Name"];
            MapID = System.Convert.ToInt32(data["MapID"]);
            HideLevel = System.Convert.ToInt32(data["HideLevel"]);
            TalkEventID = System.Convert.ToInt32(data["TalkEventID"]);
            TalkEventID2 = System.Convert.ToInt32(data["TalkEventID2"]);
            // Parsed as a whole number, so a cell such as 5.5 throws FormatException instead of
            // being rounded.
            CameraScaleSize = System.Convert.ToInt32(data["CameraScaleSize"]);
            URLMAP = data["URLMAP"];
            URLBG = data["URLBG"];
            // The background offsets are integers too, so fractional positions cannot be expressed
            // in the table.
            MapBGX = System.Convert.ToInt32(data["MapBGX"]);
            MapBGY = System.Convert.ToInt32(data["MapBGY"]);
            SoundName = data["SoundName"];
            AchieveName = data["AchieveName"];
        }
    }
}
