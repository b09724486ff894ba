/*
 * Controls a boss that patrols at a fixed world y of -4.2 until a CircleCast finds the player. It
 * then faces the player, sets the war animation and drops rock prefabs with a sound on a cooldown.
 * All of this halts while codemanger.manger.dunglai is set. Each sword hit costs lvlsword + 1
 * health; at zero or below the boss drops item[lvlitem], is destroyed and leaves a bossdie effect
 * for 5 s.
 */
using UnityEngine;

public class codebossrock : MonoBehaviour
{
    public float speed;
    public float maxrange;
    public float rangercheckplayer;
    public LayerMask layer;
    Animator ani;
    private  bool quet;

    public GameObject rock;
    public float time;
    public float coudown;
    public int heal;
    public int direction;
    public GameObject[] item;
    public int lvlitem;
    public GameObject bossdie;
    public AudioSource audio;
    public AudioClip nem;
    // Start is called before the first frame update
    void Start()
    {
        direction = -1;
        ani = gameObject.GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        if (codemanger.manger.dunglai) { return; }
        if (!quet)
        {
            // The war bool is false on every patrol frame and true on every frame the player is
            // detected.
            ani.SetBool("war",false);
            // The bounds are ±maxrange in local x; the flip multiplies scale.x by direction, which
            // is -1 from Start.
            if (transform.localPosition.x >= maxrange || transform.localPosition.x <= -maxrange)
            {
                speed *= -1;
                transform.localScale = new Vector2(transform.localScale.x * direction, transform.localScale.y);
            }
            // Patrol forces world y to -4.2, while the detected branch sets local y to 0.9, so the
            // height changes whenever the state switches.
            transform.position = new Vector2(transform.position.x + speed, -4.2f);
        }
        RaycastHit2D hit = Physics2D.CircleCast(transform.position, rangercheckplayer, Vector2.right, rangercheckplayer, layer);
        if (hit.collider != null && hit.collider.name == "Player")
        {
            // Facing is the reverse of the sign of pos: with the player to the left (pos > 0),
            // scale.x is made positive; with the player to the right, it is made negative.
            float pos = transform.position.x - codeplayer.player.transform.position.x;

           if(pos>0)
            {
                if(transform.localScale.x<0)
                {
                    transform.localScale = new Vector2(transform.localScale.x * -1, transform.localScale.y);
                }

            } 
            if(pos<0)
            {
                if(transform.localScale.x>0)
                {
                    transform.localScale = new Vector2(transform.localScale.x * -1, transform.localScale.y);
                }

            } 
            // time is not reset when the player leaves, so the next sighting may drop a rock at
            // once.
            time += Time.deltaTime;
            if (time >= coudown)
            {
                playmusic(nem);
                // The rock spawns at the boss centre and gets no timed Destroy here.
                Instantiate(rock, transform.position, Quaternion.identity);
                time = 0;
            }
            quet = true;
            ani.SetBool("war",true);
            transform.localPosition = new Vector2(transform.localPosition.x, 0.9f);

        }

       if(hit.collider==null)
        {
            quet = false;
        }
    }
    void OnTriggerEnter2D(Collider2D col)
    {
        if(col.tag=="sword")
        {
            Destroy(col.gameObject);
            heal-=codeplayer.player.lvlsword+1;
            if(heal<=0)
            {
                // Destroy is deferred to the end of the frame, so transform.position is still
                // valid for the drop and the effect below.
                Instantiate(item[lvlitem],transform.position,Quaternion.identity);
                Destroy(gameObject);
                var enemy = Instantiate(bossdie,new Vector2(transform.position.x, transform.position.y + 0.6f),Quaternion.identity) as GameObject;
                Destroy(enemy,5f);
            }
        }
    }
    public void playmusic(AudioClip clip)
    {
        audio.clip = clip;
        audio.Play();
    }
}
