/*
 * Empty MonoBehaviour; its Start and Update contain no code.
 */
using UnityEngine;
public class GameInfo : MonoBehaviour
{
    void Start()
    {
        
    }

    void Update()
    {
        
    }
}
