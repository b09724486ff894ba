/*
 * On spawn it is pushed toward the player with force (-45·a, 50·|a|), where a is its x offset from
 * the player; e.g. 2 units right gives (-90, 100). It is destroyed after 2 seconds.
 */
using UnityEngine;

public class coderock : MonoBehaviour {

	private Rigidbody2D rigid;
	void Start () {
		rigid = gameObject.GetComponent<Rigidbody2D>();
		float a = transform.position.x - codeplayer.player.transform.position.x;
		rigid.AddForce (new Vector2 (-a * 45, Mathf.Abs (a) * 50));
		Destroy (gameObject, 2);
	
	}


	void Update () {
         if (codemanger.manger.dunglai) {
         return;
      }

	
	}
}
