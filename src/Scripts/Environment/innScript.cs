using UnityEngine;

public class innScript : MonoBehaviour {
    public GameObject defaultText;
    playerStats player;

	// Use this for initialization
	void Start () {
        player = GameObject.Find("Player").GetComponent<playerStats>();
	}
	
	// Update is called once per frame
	void Update () {
        // The text is shown only while the player's lastPortal equals 2000, and it is rechecked
        // every frame so it hides again when that changes.
        if (player.lastPortal == 2000){
            defaultText.SetActive(true);
        }
        else {
            defaultText.SetActive(false);
        }
    }
}
