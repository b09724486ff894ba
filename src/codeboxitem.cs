using UnityEngine;

public class codeboxitem : MonoBehaviour
{
    public GameObject[] item;
    public int lvlitem;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    void OnTriggerEnter2D (Collider2D col)
    {
        if(col.tag=="Player")
        {
              // Spawns item[lvlitem], offset 0.2 right and 0.4 up. The player destroys a box tagged
              // boxitem on the same entry, so each box gives one item.
              Instantiate(item[lvlitem],new Vector2(transform.position.x+0.2f,transform.position.y+0.4f),Quaternion.identity);
        }

      
    }

}
