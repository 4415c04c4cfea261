/*
 * Reads one tool row: ID and ab as integers, ds as raw text and rr as a float.
 */
using System.Collections.Generic;
using System.Globalization;
namespace VeltaVan
{
    /// <summary>
    /// 工具表
    /// </summary>
    public class Tool : DataBase
    {
        public string ds { get; private set; }
        public int ab { get; private set; }
        public float rr { get; private set; }

        public override void InitData(Dictionary<string, string> data)
        {
            ID = System.Convert.ToInt32(data["ID"]);
            ds = data["ds"];
            ab = System.Convert.ToInt32(data["ab"]);
            // InvariantCulture makes a cell like 0.5 parse the same on devices whose locale uses a
            // comma as decimal separator.
            rr = float.Parse(data["rr"], CultureInfo.InvariantCulture.NumberFormat);
        }
    }
}
