using UnityEngine;

public class codeenermyinearth : MonoBehaviour
{
    public GameObject giundie;
    // Start is called before the first frame update
    void Start()
    {
    
    }

    // Update is called once per frame
    void Update()
    {

    }
    void OnTriggerEnter2D(Collider2D col)
    {
        if(col.tag=="sword")
        {
            // A single sword hit kills it, whatever the sword level.
            Destroy(gameObject);
            var enemy = Instantiate(giundie,new  Vector2(transform.position.x,transform.position.y+0.6f),Quaternion.identity) as GameObject;
            Destroy(enemy,5f);
            // The sword object is also removed, so it cannot hit anything else.
            Destroy(col.gameObject);

        }
    }



}
