/*
 * Connects the on-screen buttons and the HUD to the player. Press handlers set a direction flag
 * and release handlers clear it, and while a flag stays set Update calls the matching player move
 * method each frame. Update also copies life, gold and remaining time into the labels. It shows
 * the win or lose panel once, when the matching one-shot flag is raised, and then clears that
 * flag. Pausing sets dunglai and Time.timeScale to 0, and continuing, replaying or leaving restore
 * timeScale to 1.
 */
using UnityEngine;

public class codemanger : MonoBehaviour {
    /// <summary>
    /// Shared instance, assigned only in Start; the player and the moving objects read dunglai and
    /// clock through it.
    /// </summary>
    public static codemanger manger;
    /// <summary>
    /// Held-button flags: each is true between its press handler (gr, gl, gu, gd) and its release
    /// handler (outr, outl, outu, outd), and is polled every Update.
    /// </summary>
    public bool r;
    public bool l;
    public bool u;
    public bool d;
    public UILabel life;
    public UILabel time;
    public UILabel gold;
    public GameObject buttondrection;
    public UISprite exit;
    public GameObject bangpause;
    public GameObject banglose;
    public GameObject bangwin;
    /// <summary>
    /// True while paused; other scripts return early from Update when it is set.
    /// </summary>
    public bool dunglai;
    public GameObject clock;
    private void Start() {
        clock.SetActive (true);
       dunglai = false;
       manger = this; 
       exit.enabled = true;
       bangpause.SetActive(false);
       buttondrection.SetActive (true);
     }
     private void Update() {
     // turnjump of 2 means grounded, so running resumes here only on the ground with a horizontal
     // button held, e.g. after landing while still holding right.
     if (codeplayer.player.turnjump >= 2) {
         if (r || l) {
                 codeplayer.player.ani.SetBool("gorun", true);
             }
         }
         // Cleared at once so the win panel is activated a single time.
         if (codefalg.flagg.hienbangwin) {
             codefalg.flagg.hienbangwin = false;
             bangwin.SetActive (true);
         }
         life.text = "x" + codeplayer.player.life;
         gold.text = "x" + codeplayer.player.gold;
         // The cast truncates, so 12.9 seconds shows as 12.
         time.text = "" + (int)codeplayer.player.timee;
         // Hiding the direction buttons and clearing the flag makes the lose panel appear once.
         if (codeplayer.player.makebaglose) {
             buttondrection.SetActive (false);
             banglose.SetActive (true);
         codeplayer.player.makebaglose = false;
     }
         //===================SET BUTTION =======================
         if (l) {
             codeplayer.player.goleft ();
         }
         if (r) {
             codeplayer.player.goright ();
         } 
         if (u) {
             codeplayer.player.goup ();
         }
         if (d) {
             codeplayer.player.godown ();
         }
       
    }

    public void gl() {
        if (codeplayer.player.turnjump >= 2) {
            codeplayer.player.ani.SetBool("gorun",true);
        }
        l = true;
    }
    public void gr() {
        if (codeplayer.player.turnjump >= 2) {
            codeplayer.player.ani.SetBool("gorun",true);
        }
        r = true;    
    }
    public void gu() {
        u = true;
    }
    public void gd() {
        d = true;
    }

    /// <summary>
    /// Stops the run animation even if right is still held; the next Update turns it back on when
    /// grounded and r is set.
    /// </summary>
    public void outl() {
        codeplayer.player.ani.SetBool("gorun",false);
        l = false;
    }
    public void outr() {
        codeplayer.player.ani.SetBool("gorun",false);
        r = false;
    }
    public void outu() {
        u = false;
    }
    public void outd() {
        d = false;
    }

    public void bandan() {
        codeplayer.player.bandan();
    }
    public void gj() {
        // The run animation is switched off first so the jump animation can play.
        codeplayer.player.ani.SetBool ("gorun", false);
        codeplayer.player.ani.SetBool ("gojump", true);
        codeplayer.player.jump();
    }

    /// <summary>
    /// Freezes play: deltaTime becomes 0, and scripts that check dunglai skip their work.
    /// </summary>
    public void exitt() {
        codeplayer.player.ShowAds();
        clock.SetActive (false);
     dunglai = true;
     Time.timeScale = 0;
     exit.enabled = false;
     bangpause.SetActive(true);
     buttondrection.SetActive (false);
    }
    /// <summary>
    /// Restores everything exitt changed except the ad call.
    /// </summary>
    public void continiu() {
        clock.SetActive (true);
     dunglai = false;
     Time.timeScale = 1;
     bangpause.SetActive(false);
     buttondrection.SetActive (true);
     exit.enabled = true;
    }

    /// <summary>
    /// timeScale is static and persists across scene loads, so it is reset before reloading;
    /// otherwise the new scene would start frozen.
    /// </summary>
    public void replay() {
        Time.timeScale = 1;
     dunglai = false;
     Application.LoadLevel (Application.loadedLevelName);
    }
    public void menulvl() {
        Time.timeScale = 1;
     dunglai = false;
     Application.LoadLevel ("lvlgame");
    }
}
