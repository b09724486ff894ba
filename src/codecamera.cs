using UnityEngine;

public class codecamera : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if(codeplayer.player.cameracheck)
        {
            // Follows the player's x with a 3-unit lead and keeps its own y. z -10 keeps the
            // camera in front of sprites at z 0.
            transform.position=new Vector3(codeplayer.player.transform.position.x+3f,transform.position.y,-10);
        
        }
    }
}
