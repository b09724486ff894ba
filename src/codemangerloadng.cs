/*
 * Shows one randomly chosen help panel and fills a slider with elapsed time over timeload seconds.
 * It then loads the scene named "lvl" plus the current level number. Once the timer passes
 * giatridung, counting is stopped each frame and resumed by a delayed coroutine.
 */
using UnityEngine;
using System.Collections;

public class codemangerloadng : MonoBehaviour {

	public GameObject[] helpp;
	public UISlider loading;
    public float timeload;
	public float time;
	public bool dem;
	public float giatridung;
	void Start () {
		// Integer Random.Range excludes the upper bound, so i is 0 to 3.
		int i = Random.Range (0, 4);
		helpp [i].SetActive (true);
		time = 0;
		dem = true;
		loading.value = 0;
	
	}


	void Update () {
      
        if (dem) {
            time += Time.deltaTime;
        }
          
        if (time >= giatridung) {
            dem = false;
            StartCoroutine (wait());

        }

      
			loading.value = time / timeload;
      if (time >= timeload) {
         Application.LoadLevel ("lvl"+mangerlvlgame.manergame.lvl);
      }
	}
    IEnumerator wait() {
        yield return new WaitForSeconds (0.5f);
        dem = true;
    }
}
