/*
 * A menu component whose constructor, Unity callbacks and BackToMenuMain all have empty bodies.
 */
using UnityEngine;

public class ZpMenuMain : MonoBehaviour
{
    public ZpMenuMain()
    {
    }

    void Start()
    {
    }

    void Update()
    {
    }

    public void BackToMenuMain()
    {
        
    }
}
