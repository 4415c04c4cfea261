/*
 * HUD layer window with empty Start and Update methods beyond WindowBase.
 */
using UnityEngine;

public class HudWindow : WindowBase
{

    void Start()
    {
        
    }

    void Update()
    {
        
    }
}
