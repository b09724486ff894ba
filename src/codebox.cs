using UnityEngine;

public class codebox : MonoBehaviour
{
    public GameObject boxopen;
    private  int healbox ;
    // Start is called before the first frame update
    void Start()
    {
        // Two sword hits break the box.
        healbox = 2;
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if(col.tag=="sword")
        {
            healbox--;
            // Removing the sword object stops one swing from counting twice.
            Destroy(col.gameObject);
            if(healbox<=0)
            {
                // The closed box is replaced by boxopen at the same position.
                Destroy(gameObject);
                Instantiate(boxopen,transform.position,Quaternion.identity);
            }

        }
    }

}
