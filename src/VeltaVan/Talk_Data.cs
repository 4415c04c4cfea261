/*
 * Holds one line of a dialogue event: the event it belongs to, name and content as integers, the
 * role and animation ids for the left, right and middle slots, an image popup flag, CG and voice
 * names, and whether the voice loops. Unlike the other tables these are public fields, so any code
 * can change a row after InitData has filled it.
 */
using System.Collections.Generic;
namespace VeltaVan
{
    /// <summary>
    /// UI对话模块
    /// </summary>
    public class Talk_Data : DataBase
    {
        /// <summary>
        /// 对话ID
        /// </summary>
        public int TalkEventID;
        /// <summary>
        /// 名称
        /// </summary>
        public int Name;
        /// <summary>
        /// 内容
        /// </summary>
        public int Content;

        /// <summary>
        /// 是否开启图片弹窗
        /// 0关闭 1开启
        /// </summary>
        public int IsOpenImage;
      
        /// <summary>
        /// 左侧人物
        /// </summary>
        public int LeftRoleID ;
        /// <summary>
        /// 左侧人物Animation
        /// </summary>
        public int LeftAnimationID;
        /// <summary>
        /// 右侧人物
        /// </summary>
        public int RightRoleID ;
        /// <summary>
        /// 右侧人物Animation
        /// </summary>
        public int RightAnimationID;
        /// <summary>
        /// 中间人物
        /// </summary>
        public int MiddleRoleID;
        /// <summary>
        /// 中间人物Animation
        /// </summary>
        public int MiddleAnimationID;
        /// <summary>
        /// CGid
        /// </summary>
        public string CGID;
        /// <summary>
        /// CG 的 Animatin动画
        /// </summary>
        public string CGAnimatinID;
        /// <summary>
        /// 语音ID
        /// </summary>
        public string Sound;
        /// <summary>
        /// 是否循环语音
        /// </summary>
        public int IsLoop;

        /// <summary>
        /// Each int column goes through Convert.ToInt32, so an empty or non-numeric cell throws
        /// FormatException. IsOpenImage and IsLoop are read as plain integers, so values other than
        /// 0 and 1 pass through unchecked.
        /// </summary>
        public override void InitData(Dictionary<string, string> data)
        {
            ID = System.Convert.ToInt32(data["ID"]);
            TalkEventID = System.Convert.ToInt32(data["TalkEventID"]);
            Name = System.Convert.ToInt32(data["Name"]);
            Content = System.Convert.ToInt32(data["Content"]);
            IsOpenImage = System.Convert.ToInt32(data["IsOpenImage"]);
            LeftRoleID = System.Convert.ToInt32(data["LeftRoleID"]);
            LeftAnimationID = System.Convert.ToInt32(data["LeftAnimationID"]);
            RightRoleID = System.Convert.ToInt32(data["RightRoleID"]);
            RightAnimationID = System.Convert.ToInt32(data["RightAnimationID"]);
            MiddleRoleID = System.Convert.ToInt32(data["MiddleRoleID"]);
            MiddleAnimationID = System.Convert.ToInt32(data["MiddleAnimationID"]);
            // The CG, CG animation and voice columns stay strings and are not parsed, so their
            // cells can hold any text without failing the load.
            CGID = data["CGID"];
            CGAnimatinID = data["CGAnimatinID"];
            Sound = data["Sound"];
            IsLoop = System.Convert.ToInt32(data["IsLoop"]);

        }
    }
}
