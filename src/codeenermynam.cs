/*
 * Walks a ground enemy sideways by speed per frame and freezes it while codemanger.manger.dunglai
 * is set. It reverses and mirrors whenever a small CircleCast at point hits the layer mask. Each
 * sword hit costs lvlsword + 1 health. At zero or below, or on touching the player while
 * codeplayer.player.chamdat is false, the enemy is destroyed, spawns a die effect 0.3 below for 1
 * s and drops item[lvlitem].
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class codeenermynam : MonoBehaviour
{
    public float speed;
    public int heal;
    public GameObject die;
    public GameObject point;
    public LayerMask layer;
    public GameObject[] item;
    public int lvlitem;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if(codemanger.manger.dunglai){return;}
        // The cast has radius 0.1 and distance 0.1 along +x from point's position.
        RaycastHit2D hit = Physics2D.CircleCast(point.transform.position, 0.1f, Vector2.right, 0.1f, layer);
        if (hit.collider != null)
        {
            speed *= -1;
            transform.localScale = new Vector2(transform.localScale.x * -1, transform.localScale.y);

        }
        transform.position = new Vector2(transform.position.x + speed, transform.position.y);
        transform.localScale = new Vector2(transform.localScale.x, transform.localScale.y);
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "sword")
        {
            Destroy(col.gameObject);
            heal -= codeplayer.player.lvlsword + 1;
            if (heal <= 0)
            {
                Destroy(gameObject);
                StartCoroutine(wait());
                  diee();
                  Instantiate(item[lvlitem],transform.position,Quaternion.identity);
            }
        }
        // This check runs on every trigger, apart from the sword branch, and only player contact
        // while chamdat is false kills the enemy.
        if (!codeplayer.player.chamdat)
        {
            if (col.tag == "Player")
            {

                Destroy(gameObject);
                diee();
                Instantiate(item[lvlitem],transform.position,Quaternion.identity);
            }
        }
    }
    /// <summary>
    /// diee reads transform.position after Destroy was called, which still works because the
    /// destroy happens at the end of the frame.
    /// </summary>
    public void diee()
    {
        var enemy = Instantiate(die, new Vector2(transform.position.x, transform.position.y - 0.3f), Quaternion.identity) as GameObject;
        Destroy(enemy, 1f);
    }

    IEnumerator wait()
    {
        yield return new WaitForSeconds(0.9f);
    }

}
