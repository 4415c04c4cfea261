/*
 * Base row record that holds the ID and a do-nothing InitData, which each table class overrides to
 * fill itself from a column dictionary.
 */
using System;
using System.Collections.Generic;
namespace VeltaVan
{
    /// <summary> 数据逻辑处理基类 </summary>
    [Serializable]
    public class DataBase
    {
        public int ID;
        /// <summary> 通过数据行初始化 </summary> <param name="data">数据行</param>
        public virtual void InitData(Dictionary<string, string> data) { }
    }
}
