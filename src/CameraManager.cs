/*
 * Holds the main camera and keeps its position inside a rectangular map. SetCameraMoveLine turns
 * map size and centre into limits for the camera centre by pulling each edge in by half the
 * orthographic view. FixLimit clamps a requested position to those limits and keeps the camera's
 * z. Init must run first to find the camera and its child "CameraTempPosition".
 */
using DG.Tweening;
using UnityEngine;

public class CameraManager : Singletone<CameraManager>
{
    private MouseSettings mouseSettings;

    private Transform CameraTempPosition;

    #region 摄像机锁定点
    private Vector3 Center;

    private float leftLimit;
    private float rightLimit;
    private float topLimit;
    private float bottomLimit;

    private bool IsMoveCamera;
    #endregion

    private Camera MainCamera;

    public void Init()
    {
        // A camera already set is kept; otherwise the scene's main camera is used.
        if (MainCamera == null)
        {
            MainCamera = Camera.main;
        }
        // Mouse button 0, with pointer and wheel sensitivity both 3.
        mouseSettings = new MouseSettings(0, 3.0f, 3.0f);
        CameraTempPosition = MainCamera.transform.Find("CameraTempPosition");
    }

    public void SetMouseSensitivity()
    {

    }

    public void MoveCamera()
    {
    }

    /// <summary>
    /// 设置镜头移动范围
    /// </summary>
    /// <param name="MapWidth">地图宽度</param>
    /// <param name="MapHeight">地图高度</param>
    /// <param name="Position">地图中心点</param>
    public void SetCameraMoveLine(float MapWidth, float MapHeight, Vector3 Position)
    {
        Center = Position;
        // Half the view width is aspect × orthographicSize. Example: a 20-wide map centred at x 0
        // with size 5 and aspect 1.6 gives half width 8, so left −2 and right 2.
        leftLimit = Position.x - MapWidth * 0.5f + MainCamera.aspect * MainCamera.orthographicSize;
        rightLimit = Position.x + MapWidth * 0.5f - MainCamera.aspect * MainCamera.orthographicSize;
        // Vertically the half view is orthographicSize itself.
        topLimit = Position.y + MapHeight * 0.5f - MainCamera.orthographicSize;
        bottomLimit = Position.y - MapHeight * 0.5f + MainCamera.orthographicSize;
    }

    /// <summary>
    /// If the map is narrower than the view, left exceeds right and the x ends at rightLimit, since
    /// that check runs second; y behaves the same way with topLimit.
    /// </summary>
    private void FixLimit(float x, float y)
    {
        if (x < leftLimit)
        {
            x = leftLimit;
        }
        if (x > rightLimit)
        {
            x = rightLimit;
        }
        if (y < bottomLimit)
        {
            y = bottomLimit;
        }
        if (y > topLimit)
        {
            y = topLimit;
        }
        MainCamera.transform.position = new Vector3(x, y, MainCamera.transform.position.z);
    }

    public void MoveFixCamera(int X, int Y, int Z)
    {
    }

    public void GetCameraTempPosition()
    {
        // Moves the child found in Init back under the camera; SetParent keeps its world position
        // by default.
        CameraTempPosition.SetParent(MainCamera.transform);
    }
}

[System.Serializable]
public struct MouseSettings
{
    public int mouseButtonID;
    public float pointerSensitivity;
    public float wheelSensitivity;

    public MouseSettings(int mouseButtonID, float pointerSensitivity, float wheelSensitivity)
    {
        this.mouseButtonID = mouseButtonID;
        this.pointerSensitivity = pointerSensitivity;
        this.wheelSensitivity = wheelSensitivity;
    }
}
