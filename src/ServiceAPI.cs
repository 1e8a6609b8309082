/*
 * Sends signed GET and POST requests from coroutines and hands the response text to callbacks. A
 * lazily created singleton lives on its own GameObject; on Awake it loads signing settings from a
 * Resources text asset and takes the user token from CacheUser. Each request carries a key header,
 * a user token header, and an HMAC-SHA512 signature over the method name, formatSignature, url and
 * action. Success and failure are only logged; plain Action callbacks run either way, while string
 * callbacks run only on success.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
using UnityEngine.Networking;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography;

public class ServiceAPI : MonoBehaviour
{
	public static ServiceAPI _instance;
	/// <summary>
	/// Creates the host object on first access. Because Awake runs inside AddComponent on an active
	/// object, authen is loaded before the instance is returned.
	/// </summary>
	public static ServiceAPI instance{
		get{
			if(_instance == null){
				GameObject go = new GameObject("API Service");
				_instance = go.AddComponent<ServiceAPI>();
			}
			return _instance;
		}
	} 

	public string userToken;
	public Authentication authen;

	void Awake(){
		authen = JsonUtility.FromJson<Authentication>(Resources.Load<TextAsset>("Authentication").text);
		Debug.Log("Got Authentication");
		// The token is read only once here, so later changes to CacheUser.token are not picked up
		// unless userToken is set directly.
		userToken = CacheUser.token;
	}

	public void POST(string url,string action, WWWForm newWWWForm, Action callback){
		StartCoroutine(IEPOST(url, action, newWWWForm, callback));
	}
	public void POST(string url,string action, WWWForm newWWWForm, Action<string> callback){
		StartCoroutine(IEPOST(url, action, newWWWForm, callback));
	}
	IEnumerator IEPOST(string url, string action, WWWForm newWWWForm, Action callback){
		Debug.Log(url+action);
		UnityWebRequest www = UnityWebRequest.Post(url+action, newWWWForm);
		// url and action are simply joined in the signed text, so moving a path segment between
		// them leaves the signature unchanged, and any query string is signed too.
		string message = "POST" + authen.formatSignature + url + action;
		string authenticateSignature = ShaHash512(message, authen.authenticateKey);
		Debug.Log("Message: " + message);
		Debug.Log("Authenticate-Signature: " + authenticateSignature);
		www.SetRequestHeader("Authenticate-Key", authen.authenticateKey);
		www.SetRequestHeader("Authenticate-Signature", authenticateSignature);
		www.SetRequestHeader("User-Token", userToken);
		yield return www.Send();

		if(www.isError) {
			Debug.Log(www.error);
		}
		else {
			Debug.Log(www.downloadHandler.text);
            Debug.Log("Form upload complete!");
		}

		if(callback != null){
			callback();
		}
		www.Dispose();
	}
	/// <summary>
	/// Unlike the Action overload, this callback runs only when the request succeeds, and it
	/// receives the body text.
	/// </summary>
	IEnumerator IEPOST(string url, string action, WWWForm newWWWForm, Action<string> callback){
		Debug.Log(url+action);
		UnityWebRequest www = UnityWebRequest.Post(url+action, newWWWForm);
		string message = "POST" + authen.formatSignature + url + action;
		string authenticateSignature = ShaHash512(message, authen.authenticateKey);
		Debug.Log("Message: " + message);
		Debug.Log("Authenticate-Signature: " + authenticateSignature);
		www.SetRequestHeader("Authenticate-Key", authen.authenticateKey);
		www.SetRequestHeader("Authenticate-Signature", authenticateSignature);
		www.SetRequestHeader("User-Token", userToken);
		yield return www.Send();

		if(www.isError) {
			Debug.Log(www.error);
		}
		else {
			Debug.Log(www.downloadHandler.text);
			Debug.Log("Form upload complete!");
			if(callback != null)
				callback(www.downloadHandler.text);
		}
		www.Dispose();
	}
	public void GET(string url, string action, Action<string> data, Action callback){
		StartCoroutine(IEGET(url, action, data, callback));
	}
	/// <summary>
	/// data receives the body only on success, and callback then runs after it; on failure callback
	/// runs alone.
	/// </summary>
	IEnumerator IEGET(string url, string action, Action<string> data, Action callback){
		Debug.Log(url+action);
		UnityWebRequest www = UnityWebRequest.Get(url + action);
		string message = "GET" + authen.formatSignature + url + action;
		string authenticateSignature = ShaHash512(message, authen.authenticateKey);
		Debug.Log("Message: " + message);
		Debug.Log("Authenticate-Signature: " + authenticateSignature);
		www.SetRequestHeader("Authenticate-Key", authen.authenticateKey);
		www.SetRequestHeader("Authenticate-Signature", authenticateSignature);
		www.SetRequestHeader("User-Token", userToken);
		yield return www.Send();

		if(www.isError) {
			Debug.Log(www.error);
		}
		else {
			Debug.Log(www.downloadHandler.text);
			if(data != null)
				data(www.downloadHandler.text);
		}

		if(callback != null){
			callback();
		}
		www.Dispose();
	}

	private string ShaHash512(string message, string key)
	{
		// A null key is replaced by an empty one, so the HMAC constructor always gets a byte
		// array.
		key = key ?? string.Empty;
		// ASCII encoding turns characters outside ASCII into '?', so such characters in the url or
		// key are signed as question marks.
		System.Text.ASCIIEncoding encoding = new System.Text.ASCIIEncoding();
		byte[] keyByte = encoding.GetBytes(key);
		byte[] messageBytes = encoding.GetBytes(message);
		using (var hmacsha512 = new HMACSHA512(keyByte))
		{
			byte[] hashMessage = hmacsha512.ComputeHash(messageBytes);
			// The 64-byte digest becomes 88 Base64 characters.
			return System.Convert.ToBase64String(hashMessage);
		}
	}
}
