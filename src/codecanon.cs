/*
 * Fires a bom prefab every coudown seconds at an x offset of point from the cannon and destroys
 * each after 2 s. Everything stops while codemanger.manger.dunglai is set.
 */
using UnityEngine;

public class codecanon : MonoBehaviour
{
    public GameObject bom;
    public float time;
    public float coudown;
    public float point;
    public float rangercheckplayer;
    public LayerMask layer;
    public AudioSource audio;
    public AudioClip music;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
         if(codemanger.manger.dunglai){return;}
        // Any collider on the layer mask counts here, whatever its name.
        RaycastHit2D hit = Physics2D.CircleCast(transform.position, rangercheckplayer, Vector2.right, rangercheckplayer, layer);
        // Both branches fire on the same timer. Detection only decides whether the shot sound
        // plays.
        if(hit.collider!=null)
        {
            time+=Time.deltaTime;
            if(time>=coudown)
            {
                // A negative point places the shot to the left of the cannon.
                var enemy = Instantiate(bom,new Vector2(transform.position.x+point,transform.position.y),Quaternion.identity) as GameObject;                
                Destroy(enemy,2f);
                playmusic(music);
                time=0;

            }

        }else
        {
            time+=Time.deltaTime;
            if(time>=coudown)
            {
                var enemy = Instantiate(bom,new Vector2(transform.position.x+point,transform.position.y),Quaternion.identity) as GameObject;                
                Destroy(enemy,2f);
                time=0;

            }
        }
    }
    public void playmusic(AudioClip clip)
    {
        audio.clip = clip;
        audio.Play();
    }
}
