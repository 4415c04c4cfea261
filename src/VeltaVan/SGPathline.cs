/*
 * Describes one scripted step of a character's route on a map: the character, the target tile, the
 * step's place in the sequence, a move direction code, a signpost id and the facing used for its
 * animation. InitData fills a row from a string table. The copy constructor builds a separate
 * instance with the same values, which is the only other way to set these private-setter
 * properties.
 */
using System.Collections.Generic;
namespace VeltaVan
{
    /// <summary>
    /// 脚本行为数据
    /// </summary>
    public class SGPathline : DataBase
    {
        /// <summary>
        /// 角色ID
        /// </summary>
        public int CharID { get; private set; }
        /// <summary>
        /// 地块ID
        /// </summary>
        public int LandID { get; private set; }
        /// <summary>
        /// 步骤
        /// </summary>
        public int Step { get; private set; }
        /// <summary>
        /// //移动方向 1上 2右 3下 4左
        /// </summary>
        public int Type { get; private set; }
        /// <summary>
        /// 地图ID
        /// </summary>
        public int MapID { get; private set; }
        /// <summary>
        /// 路标id
        /// </summary>
        public int Signpost { get; private set; }
        /// <summary>
        /// 角色动画朝向
        /// </summary>
        public int Direction { get; private set; }
        /// <summary>
        /// Any integer is accepted for Type and Direction; nothing here limits Type to the four
        /// direction codes.
        /// </summary>
        public override void InitData(Dictionary<string, string> data)
        {
            ID = System.Convert.ToInt32(data["ID"]);
            CharID = System.Convert.ToInt32(data["CharID"]);
            LandID = System.Convert.ToInt32(data["LandID"]);
            Step = System.Convert.ToInt32(data["Step"]);
            Type = System.Convert.ToInt32(data["Type"]);
            MapID = System.Convert.ToInt32(data["MapID"]);
            Signpost = System.Convert.ToInt32(data["Signpost"]);
            this.Direction = System.Convert.ToInt32(data["Direction"]);
        }

        //默认构造
        public SGPathline() { }

        /// <summary>
        /// 拷贝构造
        /// </summary>
        /// <param name="pl"></param>
        public  SGPathline (SGPathline pl) {
            // Copies all eight values, ID included. A property added to this class has to be
            // copied here too, or copies will keep its default.
            this.ID = pl.ID;
            this.CharID = pl.CharID;
            this.LandID = pl.LandID;
            this.Step = pl.Step;
            this.Type = pl.Type;
            this.MapID = pl.MapID;
            this.Signpost = pl.Signpost;
            this.Direction = pl.Direction;
        }

    }
}
