/*
 * When a collider tagged Player enters the trigger, it freezes and floats the player, disables the
 * manager's direction controls, replaces the flag with a moving copy and an effect, and starts
 * timed coroutines. Those coroutines spawn the girl after 1 second, play musicwin at 4.2 seconds
 * and musica at 13 seconds, and at 15.3 seconds save unlock progress and set hienbangwin. Start
 * publishes the instance through the static flagg.
 */
using UnityEngine;
using System.Collections;

public class codefalg : MonoBehaviour           
{
	public GameObject flag;					
	public GameObject flagmove;
	public GameObject girl;
	public Transform pointborngirl;
	public GameObject effect;
	public AudioSource audio;
	public AudioClip musicwin;
	public AudioClip musica;
	/// <summary>
	/// Assigned in Start, so the most recently started instance is the one others reach.
	/// </summary>
	public static codefalg flagg;
	public bool hienbangwin;
	public bool dungdem;
	public int unloc;
	void Start ()
	{
		flagg = this;
		dungdem=false;
	}
	void Update ()
	{
	}
	void OnTriggerEnter2D (Collider2D col)				
	{
		if (col.tag == "Player") {
			codeplayer.player.ShowAds ();
			// Turning off this trigger's collider keeps a second contact from starting the
			// sequence again.
			gameObject.collider2D.enabled = false;
			codemanger.manger.exit.enabled = false;
			codemanger.manger.r = false;
			codemanger.manger.l = false;
			codemanger.manger.d = false;
			codemanger.manger.u = false;
			codemanger.manger.buttondrection.SetActive (false);
			dungdem=true;
			codeplayer.player.rigid2d.velocity=new Vector2(0,0);
			codeplayer.player.rigid2d.gravityScale=0.3f;
			codeplayer.player.rigid2d.mass=0.3f;
			codeplayer.player.ani.SetBool("gojump",true);
			codeplayer.player.audiosourcebg.volume=1;

			print ("dachamplayer");
			Instantiate (flagmove, flag.transform.position, Quaternion.identity);
			StartCoroutine (waitnhacss ());
			StartCoroutine (wait ());
			Instantiate (effect, flag.transform.position, Quaternion.identity);
			StartCoroutine (waitnhac ());
			Destroy (flag);
			StartCoroutine (waitbangwin ());
		}
	}
	IEnumerator wait ()									 
	{	
		codeplayer.player.ani.SetBool("gorun",false);
		yield return new WaitForSeconds (1);
		Instantiate (girl, pointborngirl.transform.position, Quaternion.identity);						
	}

	IEnumerator waitnhac ()								
	{
		yield return new WaitForSeconds (4.2f);
		playmusicban(musicwin);
	}

	IEnumerator waitnhacss ()								
	{
		yield return new WaitForSeconds (13);
		playmusicban(musica);
	}

	/// <summary>
	/// Both timed clips share one AudioSource, so the 13-second call replaces the clip started at
	/// 4.2 seconds.
	/// </summary>
	public void playmusicban(AudioClip clip){
		audio.clip=clip;
		audio.Play();
	}

	IEnumerator waitbangwin ()						
	{
		yield return new WaitForSeconds (15.3f);
		// A missing key reads as 0, so a fresh save starts at level 1.
		if (PlayerPrefs.GetInt ("unlocklvl") <= 0) {
			PlayerPrefs.SetInt ("unlocklvl", 1);
		}
		// Progress advances only when the stored value equals the current level, e.g. stored 3
		// with lvl "3" becomes 4, while replaying level 2 leaves 4 unchanged.
		if (PlayerPrefs.GetInt ("unlocklvl") == int.Parse (mangerlvlgame.manergame.lvl)) {
			print("dacong");
			unloc=PlayerPrefs.GetInt ("unlocklvl");
			unloc++;
			PlayerPrefs.SetInt ("unlocklvl",unloc);
		}
		hienbangwin=true;
	}

}
