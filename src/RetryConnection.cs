/*
 * A component whose Start and Update callbacks contain no code.
 */
using UnityEngine;
using Aptitude;
using SFSLitJson;

public class RetryConnection : MonoBehaviour {

	void Start () {
	
	}
	void Update () {
	 
	}
}
