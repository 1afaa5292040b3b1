/*
 * Awake stores the latest awakened instance in a static field for global access.
 */
using UnityEngine;

public class InstructionsPanel : MenuPanel {

	public static InstructionsPanel instance;

	public GameObject BoostParent;
	public GameObject BringDownParent;

	void Awake(){
		instance = this;
	}
}
