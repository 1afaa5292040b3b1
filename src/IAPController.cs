/*
 * Keeps the last-awoken copy in a static field and forwards purchase requests and their callbacks
 * to IAPMobile.instance.
 */
using UnityEngine;

/// <summary>
/// IAPController
/// </summary>
public class IAPController : MonoBehaviour {
    public static IAPController instance;

    void Awake()
    {
        instance = this;
    }

    public void BuyIAP(string id,System.Action action)
    {
        IAPMobile.instance.Buy(id, action);
    }


}
