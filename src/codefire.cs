/*
 * Removes its object three seconds after Start, whatever dunglai holds.
 */
using UnityEngine;

public class codefire : MonoBehaviour 
{

	void Start ()
	{
		Destroy (gameObject,3);

	}
	void Update()
	{
		if (codemanger.manger.dunglai) {
			return;
		}
	}

}
