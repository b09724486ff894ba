/*
 * Controls the player character. It moves in fixed steps that codemanger requests each frame,
 * jumps with a force that halves on the second jump, and throws swords on a cooldown. Update
 * counts down the level timer, caps upward speed, zeroes the step size when a wall is ahead and
 * runs a six-second propeller flight. Trigger contacts are handled by tag; hazards call die, which
 * takes a life and either respawns the player at the checkpoint after a delay or raises
 * makebaglose for codemanger. battu marks invincibility, which pickups and respawns turn on and a
 * timed coroutine turns off.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class codeplayer : MonoBehaviour {
   /// <summary>
   /// Assigned in Start; codemanger, rocks and swords read it.
   /// </summary>
   public static codeplayer player;
   public Rigidbody2D rigid2d;
    public TweenColor clor;
   public Animator ani;
    public int direction = -1;
   public float speedrun;
    /// <summary>
    /// Jumps remaining: jump decrements it, landing contacts reset it to 2, and 2 is read as
    /// grounded.
    /// </summary>
    public int turnjump = 2;
   public float force;
   /// <summary>
   /// Force the next jump applies: set to force on landing, halved after each jump, and zeroed when
   /// no jumps remain or during flight.
   /// </summary>
   public float forcelate;
   public bool chamdat;
   public float scaleplayer;
   public GameObject[] sword;
   public int lvlsword;
   public GameObject playerdie;
   public Transform checkpoint;
   public GameObject pointcheck;
   public GameObject effectlight;
   public int life;
    public Transform pointchecktuong;
    public LayerMask layer;
	   private float time;
     public float coudownsword;
      public bool cameracheck;
      private bool dunglai;

       public GameObject chongchongg;
        public bool takechongchong;
       public float timechongchong;
    public GameObject effectjump;
	 public bool chamthanh;
    public GameObject effectrelive;
     public Transform poinchongchong;

            public AudioSource audiosource;
             public AudioSource audiosourcechongchong;
              public AudioSource audiosourceban ;
               public AudioSource audiosourcebg ;
             public AudioClip musicjump;
             public AudioClip[] musicban;
             public AudioClip musicdie;
             public AudioClip musicbg;
             public AudioClip musicloss;
             public AudioClip musicfly;
             public AudioClip musicrelive;
             public AudioClip musictakeitem;
             public AudioClip musictakegold;
             public AudioClip livehere;
             public AudioClip anmang;

     public int gold;

     public bool makebaglose;

     /// <summary>
     /// Level time left in seconds; the countdown stops while codefalg.flagg.dungdem is set.
     /// </summary>
     public float timee;
     public bool dawin;
     public float maxvelo ;
       public float a;

        /// <summary>
        /// While true, the hazard checks guarded by it skip die; thanhdie and water still kill.
        /// </summary>
        public bool battu;
         public float timehetbattu;
    // Use this for initialization

    void Start () {

        battu = false;
        timehetbattu = 4.5f;
        maxvelo = 12;
     gold = 0;
         playmusicbg(musicbg);
     player = this;
   rigid2d = this.gameObject.GetComponent<Rigidbody2D>();
   ani = this.gameObject.GetComponent<Animator>();
   scaleplayer = 1.8f;
        clor = this.gameObject.GetComponent<TweenColor>();
    }


        void Update () {

        if (timee <= 0) {
         // Setting a huge value stops this time-out branch from firing again on later frames.
         timee = 1e+13f;
            makebaglose = true;
			playmusic(musicloss);
         codemanger.manger.clock.SetActive (false);
        } 
        // When rising at maxvelo or faster, velocity becomes straight up at maxvelo, which also
        // drops the horizontal part; falling speed is not capped.
        if (rigid2d.velocity.y >= maxvelo) {
         rigid2d.velocity = new Vector2 (0, maxvelo);
        }
      // Timer expiry and the speed cap above still run while paused; everything below is skipped.
      if (codemanger.manger.dunglai) {
         return;
      }
 
      if (turnjump == 1 || turnjump == 0) {
         ani.SetBool ("gojump", true);
      }

      if (turnjump == 2) {
         ani.SetBool ("gojump", false);
      }
      
	if (!codefalg.flagg.dungdem) {
		timee -= Time.deltaTime;
	}
      // Cleared each frame and set again below only during flight, so the propeller animation ends
      // on the frame the flight stops.
      ani.SetBool ("chongchong", false);
         // Flight turns off gravity, mass and jump force; after 6 seconds of accumulated flight,
         // gravityScale 3.5, mass 1 and the full jump force come back.
         if (takechongchong) {
            audiosourcechongchong.volume = 1;
         ani.SetBool ("gojump", false);
         ani.SetBool ("chongchong", true);
         ani.SetBool ("gorun", false);
         rigid2d.gravityScale = 0;
         rigid2d.mass = 0;
         forcelate = 0;
         timechongchong += Time.deltaTime;
         if (timechongchong >= 6) {
            takechongchong = false;
            rigid2d.gravityScale = 3.5f;
            rigid2d.mass = 1;
            forcelate = force;
           
         }
         
      }

      time += Time.deltaTime;
      // A small circle cast against layer, going right from pointchecktuong; a hit sets the step
      // to 0 so the move methods stop, otherwise each move call shifts 0.1 units.
      RaycastHit2D hit = Physics2D.CircleCast (pointchecktuong.transform.position, 0.1f, Vector2.right, 0.1f, layer);
      if (hit.collider != null) {
         print ("a");
         speedrun = 0;
      }
      else {
         speedrun = 0.1f;
      }
   

        
   }
    /// <summary>
    /// Several of the blocks below can run for a single contact, in order.
    /// </summary>
    void OnTriggerEnter2D(Collider2D col) {
    if (col.tag == "coin") {
        gold++;
			playmusic(musictakegold);
        Destroy(col.gameObject);
    }
     if (col.tag == "ong") {
         // An ong kills only when the player is at or below its centre, so touching it from above
         // does not.
         if (this.transform.position.y <= col.transform.position.y) {
         if (battu == false) {
         die();
        }
    }
    }
         // When not rising, a thanhgo acts as ground and resets jumps, and enermy, ong, bossrock
         // or ca push the player up by force; any other tag clears the transform parent.
         if (rigid2d.velocity.y <= 0) {
         if (col.tag == "thanhgo") {
         ani.SetBool ("chongchong", false);
         ani.SetBool ("gojump", false);
         ani.SetBool ("gorun", false);
         chamdat = true;
         forcelate = force;
         turnjump = 2;
         chamthanh = true;
      }
      if (col.tag == "enermy" || col.tag == "ong" || col.tag == "bossrock" || col.tag == "ca") {
         rigid2d.AddForce (new Vector2 (0, force));
      }
         else {
         this.transform.parent = null;
         }
    }
    if (col.tag == "map" || col.tag == "ongnuoc") {
		ani.SetBool ("gojump", false);
         // Jumps reset only when not moving upward, so hitting map from below keeps turnjump.
         if (rigid2d.velocity.y <= 0) {
         ani.SetBool ("chongchong", false);
         ani.SetBool ("gojump", false);
         chamdat = true;
         forcelate = force;
			turnjump = 2;
      }
	

    }
         // Any contact while not flying restores the background volume and mutes the propeller
         // source.
         if (!takechongchong) {
            timechongchong = 0;
        audiosourcebg.volume = 1;
        audiosourcechongchong.volume = 0;
         ani.SetBool ("gojump", false);
    }
   
     // enermy or ca kills only when turnjump is 2 and vertical speed is at least -1, unless battu;
     // e.g. falling at -5 onto one only bounces.
     if (rigid2d.velocity.y >= -1 && turnjump == 2) {
         ani.SetBool ("gojump", true);
         if (battu == false) {
      if (col.tag == "enermy" || col.tag == "ca") {
         die ();
      }
        }

    }
    if (battu == false) {
       if (col.tag == "rock" || col.tag == "bom") {
         die ();
         Destroy (col.gameObject);
         }
        }

         if (battu == false) {
      if (col.tag == "hoaanthit" || col.tag == "saw") {
         die ();
         }
        }

      if (col.tag == "thanhdie" || col.tag == "water") {
         die ();
      }

         // Moves the respawn point to the player's current position and replaces the trigger with
         // a marker prefab.
         if (col.tag == "checkpoint") {
         checkpoint.transform.position = new Vector2 (transform.position.x, transform.position.y);
         Destroy (col.gameObject);
         Instantiate (pointcheck, checkpoint.transform.position, Quaternion.identity);
      }

      if (col.tag == "upitemlvl2") {
			playmusic(musictakeitem);
         // lvlsword indexes both sword and musicban, so each needs an entry at index 2 for the
         // level 3 item.
         lvlsword = 1;
         GameObject b = Instantiate (effectlight, transform.position, Quaternion.identity) as GameObject;
         Destroy (b, 1);
         Destroy (col.gameObject);

      }
      if (col.tag == "upitemlvl3") {
			playmusic(musictakeitem);
         lvlsword = 2;
         GameObject c = Instantiate (effectlight, new Vector2 (transform.position.x, transform.position.y - 0.5f), Quaternion.identity) as GameObject;
         Destroy (c, 1);
         Destroy (col.gameObject);
      }
      if (col.tag == "boxitem") {
			


         // The step size goes back to 0.1 through waitbox after half a second.
         speedrun = 0;
         Destroy (col.gameObject);
         StartCoroutine (waitbox());

      }

       if (col.tag == "addlive") {
			playmusic(anmang);
					
			life++;
         Destroy (col.gameObject);
			GameObject b = Instantiate (effectlight, transform.position, Quaternion.identity) as GameObject;
         Destroy (b, 1);
      }

      // The spawned propeller is parented to the player and destroyed after 6 seconds, the same
      // length as the flight timer in Update.
      if (col.tag == "chongchong") {
				
			playmusicchongchong(musicfly);
         audiosourcebg.volume = 0;
         GameObject chong = Instantiate (chongchongg, poinchongchong.transform.position, Quaternion.identity) as GameObject;
         chong.transform.parent = gameObject.transform;
         chong.transform.localScale = new Vector3 (1, 1, 1);
         takechongchong = true;
         Destroy (col.gameObject);
         Destroy (chong, 6);
      }
        if (col.tag == "battu") {
				
				playmusic(musictakeitem);
             clor.enabled = true;
             GameObject c = Instantiate (effectlight, transform.position, Quaternion.identity) as GameObject;
         // This pickup gives 8 seconds of invincibility; waithetbattu then resets the duration to
         // 4.5.
         timehetbattu = 8;
         Destroy (col.gameObject);
            battu = true;
            Destroy (c, 1);
         StartCoroutine (waithetbattu());
        }
    }

    /// <summary>
    /// From the ground the first jump uses force and the second force/2; after the second, turnjump
    /// is 0, forcelate drops to 0, and further presses add nothing.
    /// </summary>
    public void jump () {
     rigid2d.AddForce (new Vector2 (0, forcelate));
         turnjump--;
     forcelate = force / 2;
    chamdat = false;
     ani.SetBool ("gojump", true);
     GameObject e = Instantiate (effectjump, transform.position, Quaternion.identity) as GameObject;
     Destroy (e, 6);
			// Only the first jump from the ground plays the jump sound.
			if (turnjump == 1) {
				playmusic(musicjump);
			}
         if (chamdat == false) {
      if (turnjump <= 0) {
         forcelate = 0;
         }
   }
      
   }

    public void goright () {
        print(rigid2d.velocity.y);
   chamthanh = false;
   // Moves the transform directly rather than through physics; the step size is set by the wall
   // check in Update.
   transform.position = new Vector2 (transform.position.x + speedrun, transform.position.y);
   // The sign of the x scale records facing, and codesword reads it to pick a direction.
   transform.localScale = new Vector2 (scaleplayer, scaleplayer);

   }

    public void goleft () {
   chamthanh = false;
   transform.position = new Vector2 (transform.position.x - speedrun, transform.position.y);
   transform.localScale = new Vector2 (-scaleplayer, scaleplayer);
   }

    public void goup () {
   chamthanh = false;
   transform.position = new Vector2 (transform.position.x, transform.position.y + speedrun);
   }

    public void godown () {
   chamthanh = false;
   transform.position = new Vector2 (transform.position.x, transform.position.y - speedrun);
   }


    public void bandan () {
      // time counts up in Update and is reset on each throw, so throws are at least coudownsword
      // seconds apart.
      if (time >= coudownsword) {
			playmusicban(musicban[lvlsword]);
         chamthanh = false;
         time = 0;
   GameObject c = Instantiate (sword [lvlsword], new Vector2 (transform.position.x, transform.position.y-0.25f), Quaternion.identity) as GameObject;
   Destroy (c, 1);
      }
   }

   /// <summary>
   /// With lives and time left, wait sets battu at once and waithetbattu clears it after
   /// timehetbattu, so the player is protected for about 4.5 seconds from death.
   /// </summary>
   public void die () {
   clor.enabled = true;
         StartCoroutine (waithetbattu());
			playmusic(musicdie);
   cameracheck = false;
   GameObject a = Instantiate (playerdie,transform.position,Quaternion.identity ) as GameObject;
         Destroy (a.gameObject, 1.5f);
   print ("die");
   // Parks the body away from play until wait moves it to the checkpoint.
   transform.position = new Vector2 (-5, 100);
   // E.g. life 1 becomes 0: no respawn starts and the lose branch below runs.
   life--;
        speedrun = 0;
         if (life > 0) {
			if (timee > 0) {
				StartCoroutine (wait());
			}
         
        }
         // Sword upgrades and flight are lost; the low gravity makes the parked body fall slowly
         // until wait restores 3.5.
         lvlsword = 0;
         takechongchong = false;
         rigid2d.gravityScale = 0.1f;
         rigid2d.mass = 1;
         timechongchong = 0;
        
      if (life <= 0 || timee <= 0) {
			ShowAds();
         codemanger.manger.exit.enabled = false;
			playmusic(musicloss);
         makebaglose = true;


      }


   }
   IEnumerator wait() {
       
    battu = true;
     yield return new WaitForSeconds (1.6f);
     
    // The field a is added to the checkpoint's y.
    transform.position = new Vector2 (checkpoint.transform.position.x, checkpoint.transform.position.y + a);
         rigid2d.gravityScale = 3.5f;
			playmusic(musicrelive);
		
         GameObject effectrelivee = Instantiate (effectrelive, new Vector2 (transform.position.x, transform.position.y - 0.75f), Quaternion.identity) as GameObject;
         Destroy (effectrelivee,3.5f);
         cameracheck = true;
   }
   IEnumerator waitbox() {
         yield return new WaitForSeconds (0.5f);
      speedrun = 0.1f;   
   }

   /// <summary>
   /// Resets the next duration to 4.5, restores the white sprite colour, stops the colour tween and
   /// ends invincibility.
   /// </summary>
   IEnumerator waithetbattu() {
         yield return new WaitForSeconds (timehetbattu);
         timehetbattu = 4.5f;
         SpriteRenderer mau = this.gameObject.GetComponent<SpriteRenderer>();
         mau.color = Color.white;
        clor.enabled = false;
            battu = false; 
   }

   /// <summary>
   /// Each play method replaces the clip on its own AudioSource, so a new sound cuts off only the
   /// sound on that source.
   /// </summary>
   public void playmusic(AudioClip clip) {
			      
		    audiosource.clip = clip;
			audiosource.Play ();
   }
   public void playmusicbg(AudioClip clip) {
			      
		    audiosourcebg.clip = clip;
			audiosourcebg.Play ();
   }
	   public void playmusicchongchong(AudioClip clip) {
			      
		    audiosourcechongchong.clip = clip;
			audiosourcechongchong.Play ();
   }
   public void playmusicban(AudioClip clip) {
			      
		    audiosourceban.clip = clip;
			audiosourceban.Play ();
   }
    
    /// <summary>
    /// ReloadAds sets this at once and clears it 12 seconds later, so ShowAds acts at most once in
    /// that window.
    /// </summary>
    bool isShowAds = false;
    public void ShowAds() {
        if (isShowAds) return;

        AdsManager.instance.ShowBannerBottom();
        AdsManager.instance.ShowInterstitial();
        StartCoroutine(ReloadAds());
    }

    IEnumerator ReloadAds() {
        isShowAds = true;
        yield return new WaitForSeconds(2f);
        AdsManager.instance.ReloadInterstitial();
        yield return new WaitForSeconds(10f);
        isShowAds = false;
    }
}
