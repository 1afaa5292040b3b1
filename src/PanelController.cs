/*
 * Holds the instructions panel, reachable through a static instance that Awake sets.
 */
using UnityEngine;

public class PanelController : MonoBehaviour {
    public static PanelController instance;

    public MenuPanel InstructionsPanel;

    void Awake()
    {
        instance = this;
    }
}
