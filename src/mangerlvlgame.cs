using UnityEngine;

public class mangerlvlgame : MonoBehaviour {
	public static mangerlvlgame manergame;
	public string lvl;
	void Start () {
		manergame = this;
	}

	// Level button: only an unlocked level opens, then the loading screen loads "lvl" + lvl.
	public void chonlvl (string so) {
		// Unset or zero progress counts as level 1 being open, as codefalg writes it.
		int unloc = PlayerPrefs.GetInt ("unlocklvl");
		if (unloc <= 0) {
			unloc = 1;
		}
		if (int.Parse (so) > unloc) {
			return;
		}
		lvl = so;
		Application.LoadLevel ("loading");
	}
}
