/*
 * Close hides the level-complete panel through the MainCanvas singleton.
 */
using UnityEngine;
using UnityEngine.UI;
public class PassCtrl : MonoBehaviour
{
    public void Close()
    {
        MainCanvas.Instance.ClosePass();
    }
}
