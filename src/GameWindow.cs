/*
 * Game layer window with empty Start and Update methods beyond WindowBase.
 */
using UnityEngine;

public class GameWindow : WindowBase
{

    void Start()
    {
        
    }

    void Update()
    {
        
    }
}
