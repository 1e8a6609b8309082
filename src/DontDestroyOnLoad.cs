using UnityEngine;
/// <summary>
/// Keeps this object and its children alive across scene loads. Reloading a scene that contains it
/// adds another copy.
/// </summary>
public class DontDestroyOnLoad : MonoBehaviour {

	// Use this for initialization
	void Awake () {
		DontDestroyOnLoad (gameObject);

	}
	
	// Update is called once per frame
	void Update () {
	
	}
		

}
