/*
 * Spawns a copy of boxchongchong here every timeborn seconds and destroys each after 10 s; timee
 * starts at 9.5, so the first spawn comes 0.5 s in.
 */
using UnityEngine;
using UnityEngine.UI;

public class codebornboschongchong : MonoBehaviour
{
    public GameObject boxchongchong;
    private float timee;
    private float timeborn = 10f;
    private void Start()
    {
        timee = 9.5f;
    }

    void Update()
    {

        // While codemanger.manger.dunglai is set, the timer stops and keeps its value.
        if (codemanger.manger.dunglai) { return; }
        timee += Time.deltaTime;
        if (timee >= timeborn)
        {
            var enemy = Instantiate(boxchongchong, transform.position, Quaternion.identity) as GameObject;
            Destroy(enemy, 10f);
            timee = 0;

        }
    }


}
