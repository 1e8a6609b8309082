/*
 * On Awake, reparents this object under the first Canvas found in the scene and resets its
 * RectTransform to unit scale at the local origin.
 */
using UnityEngine;

public class AutoAddCanvas : MonoBehaviour {
	public GameObject canvas;
	public Vector3 worldPosition;



	void Awake(){
		AutoAdd ();
	}

	void AutoAdd(){
		Debug.Log ("run");
		canvas = FindObjectOfType<Canvas> ().gameObject;
		transform.SetParent (canvas.transform);
		GetComponent<RectTransform> ().localScale = new Vector3 (1, 1, 1);
		GetComponent<RectTransform> ().localPosition = new Vector3 (0, 0, 0);
	}

}
