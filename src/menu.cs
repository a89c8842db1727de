/*
 * Holds empty Start and Update methods, so it does nothing at runtime.
 */
using UnityEngine;
using UnityEngine.UI;

public class menu : MonoBehaviour {

	void Start () {



	}

	void Update () {
	}
}
