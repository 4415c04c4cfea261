using UnityEngine;

public class SceneWindow : WindowBase
{

    void Start()
    {
        
    }

    void Update()
    {
        
    }
}
