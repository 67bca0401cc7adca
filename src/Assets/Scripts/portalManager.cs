/*
 * Moves the player between scenes through paired portals. On start it looks up the Player and its
 * playerStats, the main camera's cameraScript, and every object tagged Portal. It then places the
 * player and camera on the portal whose portalID matches playerStats.lastPortal. Each frame,
 * pressing Up or W picks a destination from that lastPortal value and the active scene's name,
 * loads it, and may update lastTown and switch the area music. Because lastPortal is left
 * unchanged, the next scene's Start puts the player on the portal with the same ID, so each paired
 * ID must exist in both connected scenes.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class portalManager : MonoBehaviour {
	/// <summary>
	/// Overwritten in Start by a lookup of the object named "Player", so a value set in the
	/// Inspector is not kept.
	/// </summary>
	public GameObject player;
	/// <summary>
	/// Refilled in Start with all objects tagged Portal; each is expected to carry a portalScript,
	/// since GetComponent&lt;portalScript&gt;() is dereferenced without a check.
	/// </summary>
	public GameObject[] portals;
	private playerStats playerdata;
	private cameraScript music;
	private AudioSource source;
	public AudioClip portalsound;

	// Use this for initialization
	void Start () {
		source = GetComponent<AudioSource> ();
		// These lookups need objects named exactly "Player" and "Main Camera" when Start runs; a
		// missing one makes GameObject.Find return null and the chained GetComponent call throws.
		playerdata = GameObject.Find ("Player").GetComponent<playerStats> ();
		music = GameObject.Find ("Main Camera").GetComponent<cameraScript> ();
		player = GameObject.Find ("Player");
		portals = GameObject.FindGameObjectsWithTag ("Portal");
		// If no portal matches lastPortal, the player and camera stay where they are; if several
		// match, the last one in the array wins.
		foreach (GameObject p in portals){
			if(playerdata.lastPortal == p.GetComponent<portalScript>().portalID){
				player.transform.position = p.transform.position;
				// The camera is set one unit above the portal, with z fixed at -10 rather than
				// copied from the portal.
				Camera.main.transform.position = new Vector3 (p.transform.position.x, p.transform.position.y + 1f, -10);
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		// GetKeyDown is true only on the frame the key goes down, so holding it does not
		// re-trigger. Each block below handles one lastPortal value; a value with no block does
		// nothing.
		if (Input.GetKeyDown (KeyCode.UpArrow) || Input.GetKeyDown (KeyCode.W)) {
			//testTown
			if (playerdata.lastPortal == 1000) {
				// IDs 1000 and 10 load their town whatever the active scene is, unlike the paired
				// IDs below.
				playerdata.portalSound ();
				SceneManager.LoadScene ("Test_Town");
				playerdata.lastTown = "Test_Town";
			}
			// Each paired block tests the active scene against both ends. SceneManager.LoadScene
			// takes effect on the next frame, so GetActiveScene still reports the old scene at the
			// second test and only one direction runs. For example, with lastPortal 1 in
			// Test_Level1, Test_Town is loaded and the Test_Town test is then false.
			if (playerdata.lastPortal == 1) {
				// IDs 1 to 4 play the clip from this object's AudioSource; the other blocks call
				// playerStats.portalSound instead.
				source.PlayOneShot(portalsound);
				if (SceneManager.GetActiveScene ().name == "Test_Level1") {
					SceneManager.LoadScene ("Test_Town");
					// lastTown is written only when the destination is a town scene, so it holds
					// the most recent town entered through this code.
					playerdata.lastTown = "Test_Town";
				}
				if (SceneManager.GetActiveScene ().name == "Test_Town"){
					SceneManager.LoadScene ("Test_Level1");
				}
			}
			if (playerdata.lastPortal == 2) {
				source.PlayOneShot(portalsound);
				if (SceneManager.GetActiveScene ().name == "Test_Level1") {
					SceneManager.LoadScene ("Test_Level2");
				}
				if (SceneManager.GetActiveScene ().name == "Test_Level2"){
					SceneManager.LoadScene ("Test_Level1");
				}
			}
			if (playerdata.lastPortal == 3) {
				source.PlayOneShot(portalsound);
				if (SceneManager.GetActiveScene ().name == "Test_Level2") {
					SceneManager.LoadScene ("Test_Level3");
				}
				if (SceneManager.GetActiveScene ().name == "Test_Level3"){
					SceneManager.LoadScene ("Test_Level2");
				}
			}
			if (playerdata.lastPortal == 4) {
				source.PlayOneShot(portalsound);
				if (SceneManager.GetActiveScene ().name == "Test_Town") {
					SceneManager.LoadScene ("Test_Level3");
				}
				if (SceneManager.GetActiveScene ().name == "Test_Level3"){
					SceneManager.LoadScene ("Test_Town");
					playerdata.lastTown = "Test_Town";
				}
			}
			//Plains Town
			if (playerdata.lastPortal == 10) {
				playerdata.portalSound ();
				SceneManager.LoadScene ("Plains_Town");
				playerdata.lastTown = "Plains_Town";
			}
			// IDs 11 and 12 both lead into Plains_Town from different maps, so the ID match in
			// Start decides which town portal the player appears on.
			if (playerdata.lastPortal == 11) {
				playerdata.portalSound ();
				if (SceneManager.GetActiveScene ().name == "Plains_Map1") {
					SceneManager.LoadScene ("Plains_Town");
					playerdata.lastTown = "Plains_Town";
				}
				if (SceneManager.GetActiveScene ().name == "Plains_Town"){
					SceneManager.LoadScene ("Plains_Map1");
				}
			}
			if (playerdata.lastPortal == 12) {
				playerdata.portalSound ();
				if (SceneManager.GetActiveScene ().name == "Plains_Map2") {
					SceneManager.LoadScene ("Plains_Town");
					playerdata.lastTown = "Plains_Town";
				}
				if (SceneManager.GetActiveScene ().name == "Plains_Town"){
					SceneManager.LoadScene ("Plains_Map2");
				}
			}
			if (playerdata.lastPortal == 13) {
				playerdata.portalSound ();
				if (SceneManager.GetActiveScene ().name == "Plains_Map2") {
					SceneManager.LoadScene ("Plains_Map3");
				}
				if (SceneManager.GetActiveScene ().name == "Plains_Map3"){
					SceneManager.LoadScene ("Plains_Map2");
				}
			}
			if (playerdata.lastPortal == 27) {
				playerdata.portalSound ();
				if (SceneManager.GetActiveScene ().name == "Plains_Map3") {
					SceneManager.LoadScene ("Plains_Map4");
				}
				if (SceneManager.GetActiveScene ().name == "Plains_Map4"){
					SceneManager.LoadScene ("Plains_Map3");
				}
			}
			if (playerdata.lastPortal == 14) {
				playerdata.portalSound ();
				if (SceneManager.GetActiveScene ().name == "Plains_Map3") {
					SceneManager.LoadScene ("Beach_Map1");
					// Portals that cross between areas also switch the camera's music to the
					// destination's track; moves within one area leave the music as it is.
					music.playBeach ();
				}
				if (SceneManager.GetActiveScene ().name == "Beach_Map1"){
					SceneManager.LoadScene ("Plains_Map3");
					music.playPlains ();
				}
			}
			// ID 50 links Plains_Map3 and Plains_Map1 and plays no portal sound.
			if (playerdata.lastPortal == 50) {
				if (SceneManager.GetActiveScene ().name == "Plains_Map3") {
					SceneManager.LoadScene ("Plains_Map1");
				}
				if (SceneManager.GetActiveScene ().name == "Plains_Map1"){
					SceneManager.LoadScene ("Plains_Map3");
				}
			}
			//Beach Town
			if (playerdata.lastPortal == 15) {
				playerdata.portalSound ();
				if (SceneManager.GetActiveScene ().name == "Beach_Map1") {
					SceneManager.LoadScene ("Beach_Town");
					playerdata.lastTown = "Beach_Town";
				}
				if (SceneManager.GetActiveScene ().name == "Beach_Town"){
					SceneManager.LoadScene ("Beach_Map1");
				}
			}
			if (playerdata.lastPortal == 16) {
				playerdata.portalSound ();
				if (SceneManager.GetActiveScene ().name == "Beach_Map2") {
					SceneManager.LoadScene ("Beach_Town");
					playerdata.lastTown = "Beach_Town";
				}
				if (SceneManager.GetActiveScene ().name == "Beach_Town"){
					SceneManager.LoadScene ("Beach_Map2");
				}
			}
			if (playerdata.lastPortal == 17) {
				playerdata.portalSound ();
				if (SceneManager.GetActiveScene ().name == "Beach_Map2") {
					SceneManager.LoadScene ("Beach_Map3");
				}
				if (SceneManager.GetActiveScene ().name == "Beach_Map3"){
					SceneManager.LoadScene ("Beach_Map2");
				}
			}
			if (playerdata.lastPortal == 28) {
				playerdata.portalSound ();
				if (SceneManager.GetActiveScene ().name == "Beach_Map3") {
					SceneManager.LoadScene ("Beach_Map4");
				}
				if (SceneManager.GetActiveScene ().name == "Beach_Map4"){
					SceneManager.LoadScene ("Beach_Map3");
				}
			}
			if (playerdata.lastPortal == 18) {
				playerdata.portalSound ();
				if (SceneManager.GetActiveScene ().name == "Beach_Map3") {
					SceneManager.LoadScene ("Mountain_Map1");
					music.playMountain ();
				}
				if (SceneManager.GetActiveScene ().name == "Mountain_Map1"){
					SceneManager.LoadScene ("Beach_Map3");
					music.playBeach ();
				}
			}
			//Woods Town
			if (playerdata.lastPortal == 23) {
				playerdata.portalSound ();
				if (SceneManager.GetActiveScene ().name == "Woods_Map1") {
					SceneManager.LoadScene ("Woods_Town");
					playerdata.lastTown = "Woods_Town";
				}
				if (SceneManager.GetActiveScene ().name == "Woods_Town"){
					SceneManager.LoadScene ("Woods_Map1");
				}
			}
			if (playerdata.lastPortal == 24) {
				playerdata.portalSound ();
				if (SceneManager.GetActiveScene ().name == "Woods_Map2") {
					SceneManager.LoadScene ("Woods_Town");
					playerdata.lastTown = "Woods_Town";
				}
				if (SceneManager.GetActiveScene ().name == "Woods_Town"){
					SceneManager.LoadScene ("Woods_Map2");
				}
			}
			if (playerdata.lastPortal == 25) {
				playerdata.portalSound ();
				if (SceneManager.GetActiveScene ().name == "Woods_Map2") {
					SceneManager.LoadScene ("Woods_Map3");
				}
				if (SceneManager.GetActiveScene ().name == "Woods_Map3"){
					SceneManager.LoadScene ("Woods_Map2");
				}
			}
			if (playerdata.lastPortal == 30) {
				playerdata.portalSound ();
				if (SceneManager.GetActiveScene ().name == "Woods_Map3") {
					SceneManager.LoadScene ("Woods_Map4");
				}
				if (SceneManager.GetActiveScene ().name == "Woods_Map4"){
					SceneManager.LoadScene ("Woods_Map3");
				}
			}
			if (playerdata.lastPortal == 26) {
				playerdata.portalSound ();
				if (SceneManager.GetActiveScene ().name == "Woods_Map3") {
					SceneManager.LoadScene ("Plains_Map1");
					music.playPlains ();
				}
				if (SceneManager.GetActiveScene ().name == "Plains_Map1"){
					SceneManager.LoadScene ("Woods_Map3");
					music.playWoods ();
				}
			}
			//Mountains Town
			if (playerdata.lastPortal == 19) {
				playerdata.portalSound ();
				if (SceneManager.GetActiveScene ().name == "Mountain_Map1") {
					SceneManager.LoadScene ("Mountain_Town");
					playerdata.lastTown = "Mountain_Town";
				}
				if (SceneManager.GetActiveScene ().name == "Mountain_Town"){
					SceneManager.LoadScene ("Mountain_Map1");
				}
			}
			if (playerdata.lastPortal == 20) {
				playerdata.portalSound ();
				if (SceneManager.GetActiveScene ().name == "Mountain_Map2") {
					SceneManager.LoadScene ("Mountain_Town");
					playerdata.lastTown = "Mountain_Town";
				}
				if (SceneManager.GetActiveScene ().name == "Mountain_Town"){
					SceneManager.LoadScene ("Mountain_Map2");
				}
			}
			if (playerdata.lastPortal == 21) {
				playerdata.portalSound ();
				if (SceneManager.GetActiveScene ().name == "Mountain_Map2") {
					SceneManager.LoadScene ("Mountain_Map3");
				}
				if (SceneManager.GetActiveScene ().name == "Mountain_Map3"){
					SceneManager.LoadScene ("Mountain_Map2");
				}
			}
			if (playerdata.lastPortal == 29) {
				playerdata.portalSound ();
				if (SceneManager.GetActiveScene ().name == "Mountain_Map3") {
					SceneManager.LoadScene ("Mountain_Map4");
				}
				if (SceneManager.GetActiveScene ().name == "Mountain_Map4"){
					SceneManager.LoadScene ("Mountain_Map3");
				}
			}
			if (playerdata.lastPortal == 22) {
				playerdata.portalSound ();
				if (SceneManager.GetActiveScene ().name == "Mountain_Map3") {
					SceneManager.LoadScene ("Woods_Map1");
					music.playWoods ();
				}
				if (SceneManager.GetActiveScene ().name == "Woods_Map1"){
					SceneManager.LoadScene ("Mountain_Map3");
					music.playMountain ();
				}
			}
			// portalScript deactivates the portal object with ID 31 unless all four seal flags on
			// playerStats are set.
			if (playerdata.lastPortal == 31) {
				playerdata.portalSound ();
				if (SceneManager.GetActiveScene ().name == "Mountain_Map4") {
					SceneManager.LoadScene ("Boss_Map1");
					music.playBossArea ();
				}
				if (SceneManager.GetActiveScene ().name == "Boss_Map1"){
					SceneManager.LoadScene ("Mountain_Map4");
					music.playMountain ();
				}
			}
			if (playerdata.lastPortal == 32) {
				playerdata.portalSound ();
				if (SceneManager.GetActiveScene ().name == "Boss_Map1") {
					SceneManager.LoadScene ("Boss_Map2");
				}
				if (SceneManager.GetActiveScene ().name == "Boss_Map2"){
					SceneManager.LoadScene ("Boss_Map1");
				}
			}
			if (playerdata.lastPortal == 33) {
				playerdata.portalSound ();
				if (SceneManager.GetActiveScene ().name == "Boss_Map2") {
					SceneManager.LoadScene ("Boss_Room");
					// Entering Boss_Room switches to playBoss, and going back to Boss_Map2
					// restores playBossArea.
					music.playBoss ();
				}
				if (SceneManager.GetActiveScene ().name == "Boss_Room"){
					SceneManager.LoadScene ("Boss_Map2");
					music.playBossArea ();
				}
			}
		}
	}
	/// <summary>
	/// Destroys the player and the HUD, LevelUp and Main Camera objects found by name, then loads
	/// the BeatGame scene; Menu below does the same teardown but loads Menu.
	/// </summary>
	public void BeatGame(){
		Destroy (player);
		Destroy (GameObject.Find ("HUD"));
		Destroy (GameObject.Find ("LevelUp"));
		Destroy (GameObject.Find ("Main Camera"));
		SceneManager.LoadScene ("BeatGame");
	}
	public void Menu(){
		Destroy (player);
		Destroy (GameObject.Find ("HUD"));
		Destroy (GameObject.Find ("LevelUp"));
		Destroy (GameObject.Find ("Main Camera"));
		SceneManager.LoadScene ("Menu");
	}
}
