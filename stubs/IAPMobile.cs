// A stand-in for the mobile store's billing, which can't be had here: it answers unpaid, so a
// purchase's action does not run. Only a test's own call sets Paid.
using UnityEngine;

public class IAPMobile : MonoBehaviour {
    public static IAPMobile instance;

    /// <summary>
    /// Whether the store answers paid; false unless a test sets it.
    /// </summary>
    public bool Paid;

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Runs the action only for a paid purchase.
    /// </summary>
    public void Buy(string id, System.Action action)
    {
        if (Paid)
        {
            action();
        }
    }
}
