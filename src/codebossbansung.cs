/*
 * Drives a boss that patrols sideways until a CircleCast finds the player. It then faces the
 * player and fires dan prefabs with a sound on a cooldown. The quet flag is set while the player
 * is found and cleared when the cast hits nothing; while it is set, patrol movement stops. Each
 * sword hit costs lvlsword + 1 health, and at zero or below the boss is destroyed and a bossdie
 * effect is spawned for 5 s.
 */
using UnityEngine;

public class codebossbansung : MonoBehaviour
{
    public float speed;
    public float maxrange;
    public float rangercheckplayer;
    public LayerMask layer;
    private  bool quet;

    public GameObject[] dan;
    public float time;
    public float coudown;
    public int heal;
    public int direction;
    public GameObject bossdie;
    public int i;
    public Transform pointdan;
    public AudioSource audiosourceban;
    public AudioClip musicban;
    // Start is called before the first frame update
    void Start()
    {
        direction = -1;
    }

    // Update is called once per frame
    void Update()
    {
        if (!quet)
        {
            // The bounds use localPosition, so the patrol spans ±maxrange around the parent. Speed
            // reverses, and scale.x is multiplied by direction (-1 from Start) to mirror the
            // sprite.
            if (transform.localPosition.x >= maxrange || transform.localPosition.x <= -maxrange)
            {
                speed *= -1;
                transform.localScale = new Vector2(transform.localScale.x * direction, transform.localScale.y);
            }
            transform.position = new Vector2(transform.position.x + speed, transform.position.y);
        }
        // The cast's radius and distance are both rangercheckplayer along +x. Only a collider
        // named exactly Player on the layer mask counts as the player.
        RaycastHit2D hit = Physics2D.CircleCast(transform.position, rangercheckplayer, Vector2.right, rangercheckplayer, layer);
        if (hit.collider != null && hit.collider.name == "Player")
        {
            // pos < 0 means the player is to the right: scale.x is made positive and dan[1] is
            // used. pos > 0 gives negative scale and dan[0]. At pos == 0, i keeps its last value.
            float pos = transform.position.x - codeplayer.player.transform.position.x;
            if (pos < 0)
            {
                if (transform.localScale.x < 0)
                {
                    transform.localScale = new Vector2(transform.localScale.x * -1, transform.localScale.y);
                }
                i = 1;
            }
            if (pos > 0)
            {
                if (transform.localScale.x > 0)
                {
                    transform.localScale = new Vector2(transform.localScale.x * -1, transform.localScale.y);
                }
                i = 0;
            }
            // time grows only while the player is detected and is not reset on leaving, so a new
            // sighting can fire sooner than coudown.
            time += Time.deltaTime;
            if (time >= coudown)
            {
                var enemy = Instantiate(dan[i], pointdan.transform.position, Quaternion.identity) as GameObject;
                playmusicban(musicban);
                Destroy(enemy, 3f);
                time = 0;
            }
            quet = true;

        }

        // Only a complete miss clears quet. A hit on a collider not named Player leaves quet as it
        // was.
        if (hit.collider == null)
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
                Destroy(gameObject);
                var enemy = Instantiate(bossdie,new Vector2(transform.position.x, transform.position.y + 0.6f),Quaternion.identity) as GameObject;
                Destroy(enemy,5f);

            }
        }
    }

    public void playmusicban(AudioClip clip)
    {
        audiosourceban.clip = clip;
        audiosourceban.Play();
    }
}
