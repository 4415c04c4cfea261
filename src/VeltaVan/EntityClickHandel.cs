/*
 * Forwards Unity's mouse messages for this object's collider to five assignable delegates, so
 * other code can react without writing its own MonoBehaviour.
 */
using UnityEngine;
namespace VeltaVan
{
    /// <summary>
    /// 鼠标进入离开退出事件回调类
    /// </summary>
    public class EntityClickHandel : MonoBehaviour
    {
        #region Callback

        public System.Action MouseExit;
        public System.Action MouseEnter;
        public System.Action MouseDown;
        public System.Action MouseOver;
        public System.Action MouseUp;
        #endregion


        public void OnMouseExit() { MouseExit?.Invoke(); }
        public void OnMouseEnter() { MouseEnter?.Invoke(); }
        public void OnMouseDown() { MouseDown?.Invoke(); }
        public void OnMouseOver() { MouseOver?.Invoke(); }
        public void OnMouseUp() { MouseUp?.Invoke(); }
        /// <summary>
        /// Clearing all five delegates stops the callbacks and drops any references the handlers
        /// captured; call it before reusing or tearing down the object.
        /// </summary>
        public void OnRelease()
        {
            MouseExit = null;
            MouseEnter = null;
            MouseDown = null;
            MouseOver = null;
            MouseUp = null;
        }
    }


}
