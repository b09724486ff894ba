using UnityEngine;

public class codedagon : MonoBehaviour
{
    public GameObject dan;
    public float time;
    public Transform pointdan;
    public float coudown;
    public GameObject die;
    public int heal;
    public AudioSource audiosourceban;
    public AudioClip musicban;
     public float rangercheckplayer;
    public LayerMask layer;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if(codemanger.manger.dunglai){return;}
        RaycastHit2D hit = Physics2D.CircleCast(transform.position, rangercheckplayer, Vector2.right, rangercheckplayer, layer);
        if(hit.collider!=null)
        {
            // From 0.4 s before each shot, while something is in range, the shot sound plays once
            // ahead of the shot as a warning.
            if(time>=coudown-0.4f && !audiosourceban.isPlaying)
            {
              playmusicban(musicban);  

            }


        }
        // Fires every coudown seconds whether or not anything is in range.
        time += Time.deltaTime;
            if (time >= coudown)
            {
                Instantiate(dan, pointdan.transform.position, Quaternion.identity);
                time = 0;
            }
        // Death is checked here rather than on hit, so it happens on the next unpaused frame after
        // heal reaches 0.
        if (heal <= 0)
        {
            var enemy = Instantiate(die, new Vector2(transform.position.x, transform.position.y + 1f), Quaternion.identity) as GameObject;
            Destroy(gameObject);
            Destroy(enemy, 5f);
        }
    }
    void OnTriggerEnter2D(Collider2D col)
    {
        if(col.tag=="sword")
        {
            // Each sword hit removes lvlsword + 1 heal; the sword object is left in place here.
            heal-=codeplayer.player.lvlsword+1;
        }
    }
     public void playmusicban(AudioClip clip)
    {
        audiosourceban.clip = clip;
        audiosourceban.Play();
    }
}
