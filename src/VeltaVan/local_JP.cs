/*
 * Holds one Japanese text entry. InitData parses ID as an integer and copies Content unchanged, so
 * any text loads without a parse error.
 */
using System;
using System.Collections.Generic;
using LitJson;
using UnityEngine;
namespace VeltaVan
{
    /// <summary>
    /// 日语数据
    /// </summary>
    public class local_JP : DataBase
    {

        /// <summary>
        /// 描述
        /// </summary>
        public string Content { get; private set; }
        public override void InitData(Dictionary<string, string> data)
        {
            ID = Convert.ToInt32(data["ID"]);
            Content = data["Content"];
        }

    }
}
