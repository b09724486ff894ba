using UnityEngine;

public class codethanhgo : MonoBehaviour {

	// Use this for initialization
	public float speed;
   

   public float rangermax;
   
	void Start () {
   
	}
	
	// Update is called once per frame
	void Update () {
         if (codemanger.manger.dunglai) {
         return;
      }

		// Step is per frame, and the bound uses localPosition, so rangermax is measured from the
		// parent's origin.
		transform.position = new Vector2 (transform.position.x + speed , transform.position.y);

      if (transform.localPosition.x >= rangermax || transform.localPosition.x <= -rangermax) {
         // Checked after moving, so the platform may pass ±rangermax by up to one step before
         // turning.
         speed *= -1;
      }

	}
}
