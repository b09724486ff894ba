/*
 * Gives a spawned object one upward AddForce of cajump in Start and turns it to -90 degrees once
 * it starts falling. Touching a sword or the player replaces it with a cadie effect for 5 s.
 */
using UnityEngine;

public class codeca : MonoBehaviour
{
    Rigidbody2D rigid;
    public float cajump;
    public GameObject cadie;
    // Start is called before the first frame update
    void Start()
    {
    
        rigid=GetComponent<Rigidbody2D>();
        rigid.AddForce(new Vector2(0,cajump));
    }

    // Update is called once per frame
    void Update()
    {
     
        // The angle is assigned, not added, so it stays at -90 for every falling frame.
        if(rigid.velocity.y<0)
            {
                transform.eulerAngles = new Vector3( 0, 0, -90 );
            }
        
    }

    void OnTriggerEnter2D(Collider2D col)
    {
         if(col.tag=="sword")
        {
            // The sword object is removed too; a player touch leaves the player alone.
            Destroy(col.gameObject);
           var enemy1 = Instantiate(cadie,transform.position,Quaternion.identity) as GameObject;
           Destroy(gameObject);
           Destroy(enemy1,5f);
        }
        if(col.tag=="Player")
        {
            var enemy1 = Instantiate(cadie,transform.position,Quaternion.identity) as GameObject;
           Destroy(gameObject);
           Destroy(enemy1,5f);

        }
    }

}
