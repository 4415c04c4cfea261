/*
 * Stage record holding an ID, a lock value and a flag; nothing in this class assigns them.
 */
namespace VeltaVan
{
    /// <summary>
    /// 关卡数据
    /// </summary>
    public class SGStage
    {
        public int ID { get; private set; }
        public bool Lock { get; private set; }
        public bool Flag { get; private set; }
    }
}
