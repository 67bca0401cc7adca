/*
 * Toggles pause on P or Escape and exposes the public Resume, Controls, ExitGame and MainMenu
 * methods. Pausing sets the paused flag that other scripts poll, shows the menu, sets
 * Time.timeScale to 0 and sets the player's controlTimer very high. Unpausing reverses these and
 * hides the controls panel.
 */
using UnityEngine;

public class pauseScript : MonoBehaviour {
    public bool paused;
    public GameObject pauseMenu;
    public GameObject controls;
    playerScript player;
    portalManager portal;

    // Use this for initialization
    void Start () {
        // Finds the player and portal manager by object name. Update, Resume and MainMenu rely on
        // these lookups succeeding.
        player = GameObject.Find("Player").GetComponent<playerScript>();
        portal = GameObject.Find("portalManager").GetComponent<portalManager>();
    }

    // Update is called once per frame
    void Update () {
		if (Input.GetKeyDown(KeyCode.P) || Input.GetKeyDown(KeyCode.Escape))
        {
            paused = !paused;
            if (paused)
            {
                player.pauseSound();
                pauseMenu.SetActive(true);
                Time.timeScale = 0;
                // Resume and unpausing both set this back to 0.
                player.controlTimer = 1000000000;
            }
            else
            {
                player.pauseSound();
                pauseMenu.SetActive(false);
                Time.timeScale = 1;
                player.controlTimer = 0;
                if (controls.activeSelf)
                {
                    controls.SetActive(false);
                }
            }
        }
	}

    public void Resume() {
        // This flips paused instead of setting it false, so Resume is only correct while paused.
        // Unlike the key path, it plays no pause sound.
        paused = !paused;
        pauseMenu.SetActive(false);
        Time.timeScale = 1;
        player.controlTimer = 0;
        if (controls.activeSelf)
            {
                controls.SetActive(false);
            }
    }

    public void Controls() {
        if (controls.activeSelf)
        {
            controls.SetActive(false);
        }
        else if (!controls.activeSelf)
        {
            controls.SetActive(true);
        }

    }

    public void ExitGame() {
        Application.Quit();
    }

    public void MainMenu() {
        portal.Menu();
    }
}
