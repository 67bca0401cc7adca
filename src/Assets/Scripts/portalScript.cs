using UnityEngine;

public class portalScript : MonoBehaviour {
	public int portalID;
	private playerStats player;
	// Use this for initialization
	void Start () {
		player = GameObject.Find ("Player").GetComponent<playerStats> ();
		sealCheck ();
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	public void sealCheck(){
		if (portalID == 31) {
			if (!player.beachSeal || !player.plainsSeal || !player.mountainSeal || !player.woodsSeal) {
				this.gameObject.SetActive(false);
			}
		}
	}
}
