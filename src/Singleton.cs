using System;
using UnityEngine;

/// <summary>
/// Each closed type T has its own static instance and lock, so DataHandle and any other subclass
/// never share one.
/// </summary>
public class Singleton<T>: MonoBehaviour where T : MonoBehaviour {
	static T _instance;
	static UnityEngine.Object _lock = new UnityEngine.Object();
	static bool applicationIsQuitting = false;

	void Awake() {
		
	}
	
	public static T Instance
	{
		get
		{
			lock(_lock)
			{
				if(_instance == null) {
					// An existing T in the scene is adopted before anything is created.
					_instance = (T) FindObjectOfType(typeof(T));

					// Search for existing instance.
					if ( FindObjectsOfType(typeof(T)).Length > 1 ) {
						return _instance;
					} 
				
											
						// Create new instance if one doesn't already exist.
					if (_instance == null) {
						// Need to create a new GameObject to attach the singleton to.
						var singletonObject = new GameObject();
						_instance = singletonObject.AddComponent<T>();
						// The created object is named after the type, e.g. "(singleton)
						// DataHandle".
						singletonObject.name = "(singleton) "+ typeof(T).ToString();
						
					}
					else {
						Debug.Log("[Singleton] Using instance already created: " +
						          _instance.gameObject.name);
					}
				}
				
				return _instance;
			}
		}
	}
	
	public void OnDestroy() {
		applicationIsQuitting = true;
	}
}
