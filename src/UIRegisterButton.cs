/*
 * Component with an empty Start and Update; it adds no behaviour.
 */
using UnityEngine;

public class UIRegisterButton : MonoBehaviour
{
    void Start()
    {
        
    }

    void Update()
    {
    
    }
}
