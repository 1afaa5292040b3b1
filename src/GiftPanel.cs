/*
 * Runs the optional OnClose callback before the inherited panel-closing step.
 */
using UnityEngine;
using UnityEngine.UI;

public class GiftPanel : MenuPanel {

	public Text ItemDescription;
	public Image ItemImage;
	public System.Action OnClose;

	public void CloseOnClick(){
		if (OnClose != null) {
			OnClose();
		}

		OnClickClosePanel ();
	}
}
