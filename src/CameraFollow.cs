using UnityEngine;
using System;
public sealed class MonoPInvokeCallbackAttribute : System.Attribute {
  public MonoPInvokeCallbackAttribute(Type t) { }
}

public class CameraFollow : MonoBehaviour {
	Vector3 temp;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		// Forces z back to 0 every frame; x and y are left untouched.
		temp = transform.position;
		temp.z = 0;
		transform.position = temp;
	}
}
