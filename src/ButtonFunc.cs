/*
 * Unity component whose Start and Update hooks are both empty.
 */
using UnityEngine;

public class ButtonFunc : MonoBehaviour {
	void Start () {
	}
	void Update () {
	}
}
