/*
 * Declares a component whose per-frame Update does nothing.
 */
using UnityEngine;

public class LoadGame : MonoBehaviour {

	void Update(){
	}

}
