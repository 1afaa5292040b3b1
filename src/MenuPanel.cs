using UnityEngine;

/// <summary>
/// Base of the panels: shown and closed by activating their object.
/// </summary>
public class MenuPanel : MonoBehaviour {

    public void Show()
    {
        gameObject.SetActive(true);
    }

    public void OnClickClosePanel()
    {
        gameObject.SetActive(false);
    }
}
