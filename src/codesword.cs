/*
 * Sword projectile that takes its direction from the sign of the player's x scale at spawn. It
 * then spins and moves speed units each frame, and is destroyed after 5 seconds or on touching
 * map, ongnuoc, enermy or ong, where it leaves an effect.
 */
using UnityEngine;

public class codesword : MonoBehaviour {


   public float speedrote;
   public float speed;
   public int direction;
   public GameObject effectdestroysword;
   // Use this for initialization


   void Start() {

      Destroy (this.gameObject, 5);
      if (codeplayer.player.transform.localScale.x <= 0) {
         direction = -1;
      }
      // A scale of exactly 0 passes both checks and ends as 1.
      if (codeplayer.player.transform.localScale.x >= 0) {
         direction = 1;
      }
      

   }

  
    
    void Update() {
		
        transform.Rotate(Vector3.forward * speedrote);    
		transform.position = new Vector2 (transform.position.x + speed * direction, transform.position.y);

    }

    void OnTriggerEnter2D(Collider2D col) {
     
        if (col.tag == "map" || col.tag == "ongnuoc" || col.tag == "enermy" || col.tag == "ong") {
			Destroy (this.gameObject);
			GameObject a = Instantiate (effectdestroysword, transform.position, Quaternion.identity) as GameObject;
			Destroy (a, 5);
		}
    }
}
