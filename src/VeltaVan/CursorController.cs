/*
 * Singleton wrapper that passes a cursor texture, hotspot and mode straight to Unity's
 * Cursor.SetCursor.
 */
using UnityEngine;
using VeltaVan;

namespace VeltaVan
{
    public class CursorController:Singletone<CursorController>
    {
        private Sprite[] m_CursorSprite = new Sprite[10];

        public void SetCursor(Texture2D textrue, Vector3 hotspot, CursorMode cursorMode)
        {
            // The Vector3 hotspot converts implicitly to Vector2, so its z value is dropped.
            Cursor.SetCursor(textrue, hotspot, cursorMode);
        }
    }
}
