/*
 * Moves a flying enemy back and forth by speed per frame between ±rangemax in local x, flipping it
 * at each bound, and freezes it while codemanger.manger.dunglai is set. Each sword hit removes the
 * sword and costs lvlsword + 1 health. At zero or below, the enemy is destroyed, leaves an ongdie
 * effect for 5 s and drops box[lvlbox]. Touching the player destroys it the same way, without a
 * drop, but only when it is not above the player.
 */
using UnityEngine;

public class codeenermyfly : MonoBehaviour
{
    public float speed;
    public float rangemax;
    public GameObject ongdie;
    public int heal;
    public GameObject[] box;
    public int lvlbox;
    public AudioSource audio;
    public AudioClip amthanhbay;
    public AudioClip amthanhdie;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
         if(codemanger.manger.dunglai){return;}
        transform.position = new Vector2(transform.position.x + speed, transform.position.y);//di chuyen
        //gioi han so voi vi tri ban dau.
        if (transform.localPosition.x >= rangemax || transform.localPosition.x <= -rangemax)
        {
            // Reversing speed and negating scale.x together keep the sprite facing the way it
            // moves.
            speed *= -1;
            transform.localScale = new Vector2(transform.localScale.x * -1, transform.localScale.y);
        }
    }
    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "sword")
        {
            Destroy(col.gameObject);
            // With lvlsword 0, a heal of 3 takes three hits; with lvlsword 2, one hit.
            heal -= codeplayer.player.lvlsword + 1;
            if (heal <= 0)
            {
                Destroy(gameObject);
                var enemy = Instantiate(ongdie, new Vector2(transform.position.x, transform.position.y + 0.6f), Quaternion.identity) as GameObject;
                Destroy(enemy, 5f);

               // lvlbox must index within box, or the drop throws.
               Instantiate(box[lvlbox],new  Vector2(transform.position.x,transform.position.y),Quaternion.identity);


            }

        }
        if (col.tag == "Player")
        {
            //check enermy bay len hay k player nhan damage
            if (transform.position.y <= col.transform.position.y)
            {
                // Equal heights count too, because the test is y <= player y.
                Destroy(gameObject);
                var enemy = Instantiate(ongdie, new Vector2(transform.position.x, transform.position.y + 0.6f), Quaternion.identity) as GameObject;
                Destroy(enemy, 5f);
            }

        }

    }

    public void playmusic(AudioClip clip)
    {
        audio.clip = clip;
        audio.Play();
    }
}
