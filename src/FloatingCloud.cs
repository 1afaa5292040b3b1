/*
 * Moves a UI element sideways at a random speed set at start, and turns it back once it drifts
 * past either edge of its parent's width. Random.Range with integer bounds 0 and 2 gives 0 or 1,
 * so each direction is equally likely.
 */
using UnityEngine;

public class FloatingCloud : MonoBehaviour {

	private float parentSize;
	private float selfSize;
	private bool left;
	public float speed;

	// Use this for initialization
	void Start () {
		parentSize = transform.parent.GetComponent<RectTransform> ().sizeDelta.x;
		selfSize = GetComponent<RectTransform> ().sizeDelta.x;

		left = (Random.Range (0, 2) == 1);
		speed = Random.Range (0.1f, 1.0f);
	}
	
	// Update is called once per frame
	void Update () {
		int dir = (left) ? -1 : 1;
		transform.position += new Vector3 (dir, 0, 0) * speed * Time.deltaTime;

		// The bounds add half the element's own width, so its centre sits half its width beyond
		// the parent's edge before it turns.
		if(transform.localPosition.x < -parentSize / 2 - ( selfSize *0.5f)){
			left = false;
		}

		if (transform.localPosition.x > parentSize / 2 + ( selfSize *0.5f)){
			left = true;
		}
	}
}
