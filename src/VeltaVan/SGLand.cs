/*
 * Holds one tile of a level map as read from a string table. InitData looks up each column by its
 * exact name, converts the numeric columns with Convert.ToInt32 and keeps Name, URL and GuideImage
 * as the raw strings. The setters are private, so after construction InitData is the only shown
 * code that fills these values.
 */
using System;
using System.Collections.Generic;
using LitJson;
using UnityEngine;
namespace VeltaVan
{
    /// <summary>
    /// 关卡地块静态数据模版类 
    /// 勿动
    /// </summary>
    public class SGLand : DataBase
    {
        /// <summary>
        /// 名称
        /// </summary>
        public string Name { get; private set; }
        /// <summary>
        /// 类型(0空地，1可叠加/站立 ，2可叠加/绿土， 3可叠加/电池，4可叠加/水球，5不可叠加/能量墙，6不可叠加/岩墙，7不可叠加/爆炸桶>
        /// </summary>
        public int Type { get; private set; }
        /// <summary>
        /// 地块X坐标
        /// </summary>
        public int XPoint { get; private set; }
        /// <summary>
        /// 地块Y坐标
        /// </summary>
        public int YPoint { get; private set; }
        /// <summary>
        ///  地块上实体物件
        /// </summary>
        public int EntityID { get; private set; }
        /// <summary>
        /// 地图ID
        /// </summary>
        public int MapID { get; private set; }
        /// <summary>
        /// 层级
        /// </summary>
        public int Layer { get; private set; }
        /// <summary>
        /// 魔方图片位置
        /// </summary>
        public string URL{get; private set;}
        /// <summary>
        /// 指引魔方路径
        /// </summary>
        public string GuideImage { get; private set; }
        /// <summary>
        /// 提示
        /// </summary>
        public int HintId { get; private set; }
        /// <summary>
        /// Columns are read in a fixed order and assigned as they go. A missing key
        /// (KeyNotFoundException) or non-numeric text such as an empty cell in an int column
        /// (FormatException) stops the method with the earlier properties already set.
        /// </summary>
        public override void InitData(Dictionary<string, string> data)
        {
            ID =  Convert.ToInt32(data["ID"]);
            Name = data["Name"];
            // The tile kind is stored exactly as written. No check here keeps it within the codes
            // the summary lists, so any integer passes through.
            Type = Convert.ToInt32(data["Type"]);
            XPoint = Convert.ToInt32(data["XPoint"]);
            YPoint = Convert.ToInt32(data["YPoint"]);
            EntityID = Convert.ToInt32(data["EntityID"]);
            MapID = Convert.ToInt32(data["MapID"]);
            Layer = Convert.ToInt32(data["Layer"]);
            URL = data["URL"];
            GuideImage = data["GuideImage"];
            HintId = Convert.ToInt32(data["HintId"]);
        }
    }
}
