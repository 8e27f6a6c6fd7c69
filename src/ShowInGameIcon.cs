/*
 * Caches this object's Image on Awake; OnButtonClick passes loadedlink to Application.OpenURL to
 * open it externally.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShowInGameIcon : MonoBehaviour
{
    Sprite loadedsprite = null;
    string loadedlink = null;
    Image thisimage = null;

    private void Awake()
    {
        thisimage = GetComponent<Image>();
    }

    private void OnEnable()
    {
    }

    public void OnButtonClick()
    {
            Application.OpenURL(loadedlink);
     }
}
