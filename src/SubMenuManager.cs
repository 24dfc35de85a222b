using UnityEngine;

/// <summary>
/// Owns the dim background shown behind popups.
/// </summary>
public class SubMenuManager : SingeltonBase<SubMenuManager>
{
    public GameObject background;

    protected override void Awake()
    {
        base.Awake();
        // Made on demand, the manager gets a blank background of its own.
        if (background == null)
        {
            background = new GameObject("Background");
            background.transform.SetParent(transform);
            background.SetActive(false);
        }
    }

    public void EnableBackground()
    {
        background.SetActive(true);
    }
}
