/*
 * Each frame moves the girl by speed, sloped by a, grows her by scalegirl and shifts the player by
 * speedplayer. Past -rangemax she stops, a heart appears, and timed coroutines spawn the boss,
 * restart her walk while shrinking her, then let the player follow before both vanish.
 */
using UnityEngine;
using System.Collections;

public class codegirl : MonoBehaviour 
{
	public float speed;
	public float rangemax;
	public GameObject heart;
	public bool playerdi;
	public GameObject itemnull;
	public GameObject boss;
	public float speedplayer;
	public Transform pointboss;
	public float a;
	public float scalegirl;

	void Start ()									
	{
		playerdi=false;
		speedplayer=0;
		a=25f;
	}

	void Update ()								
	{
		transform.localScale = new Vector2(transform.localScale.x + scalegirl, transform.localScale.y + scalegirl);
		// Vertical drift is speed divided by a; with a at 25 and speed 0.05, y rises 0.002 per
		// frame, and a steeper 1.2 applies after the boss spawns.
		transform.position = new Vector2(transform.position.x + speed, transform.position.y + speed/a);
		codeplayer.player.transform.position = new Vector2(codeplayer.player.transform.position.x + speedplayer, codeplayer.player.transform.position.y);

		if (transform.localPosition.x < -rangemax) {		
			speed = 0;									
			GameObject heartss = Instantiate (heart, transform.position, Quaternion.identity) as GameObject;	
			// Swapping in itemnull means frames that still pass the range check spawn itemnull
			// instead of more hearts.
			heart = itemnull;						
			Destroy(heartss,7f);	
			StartCoroutine (wait ());
		}
		if (playerdi==true) {
			// Matches the girl's walking speed of 0.032, so the player moves along with her.
			speedplayer=0.032f;
			codeplayer.player.ani.SetBool("gorun",true);
			codeplayer.player.ani.SetBool("chongchong",false);
			codeplayer.player.ani.SetBool("gojump",false);
			StartCoroutine(waitscaleplayer());
		}

	}
	IEnumerator wait()							
	{
		yield return new WaitForSeconds (2f);
		StartCoroutine(waitgirldi());
		a=1.2f;
		GameObject bossss = Instantiate (boss, pointboss.transform.position, Quaternion.identity) as GameObject;	
		Destroy (bossss, 10f);
		boss = itemnull;							
		StartCoroutine(waitplayer());
	}
	IEnumerator waitplayer()						
	{
		yield return new WaitForSeconds (6.5f);
		// Without collider, gravity and mass the player is carried only by speedplayer.
		codeplayer.player.collider2D.enabled=false;
		codeplayer.player.rigidbody2D.gravityScale=0f;
		codeplayer.player.rigidbody2D.mass=0f;
		playerdi=true;
	}
	IEnumerator waitscaleplayer()						
	{
		yield return new WaitForSeconds (3.3f);
		// Scaling both to zero hides them.
		codeplayer.player.transform.localScale = new Vector2 (0, 0);
		transform.localScale = new Vector2 (0, 0);
	}

	IEnumerator waitgirldi()						
	{
		yield return new WaitForSeconds (5f);
		speed=0.032f;
		scalegirl=-0.005f;
	}

}
