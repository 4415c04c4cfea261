using UnityEngine;

public class SystemWindow : WindowBase
{

    void Start()
    {
        
    }

    void Update()
    {
        
    }
}
