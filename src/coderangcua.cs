/*
 * Spins its object 90 degrees about z every frame unless paused.
 */
using UnityEngine;

public class coderangcua : MonoBehaviour {

	void Start () {
	
	}
	
	void Update () {
         if (codemanger.manger.dunglai) {
         return;
      }
	transform.Rotate (0, 0, 90);
	}
}
