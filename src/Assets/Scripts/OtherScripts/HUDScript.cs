/*
 * Keeps the persistent HUD in step with the player's stats. Start caches the stats component of
 * the object named Player and the Text components of the three label objects. Every frame, Update
 * copies health, level progress, gold and potions into the sliders and labels.
 */
using UnityEngine;
using UnityEngine.UI;

public class HUDScript : MonoBehaviour {
    public Slider hpBar;
    public Slider expBar;
    playerStats player;
    float expPercent;
    float lvl;
    float exp;

    public GameObject levelTextObj;
    public GameObject potionsTextObj;
    public GameObject goldTextObj;
    Text lvlText;
    Text potionText;
    Text goldText;

    // Use this for initialization
    void Start () {
        DontDestroyOnLoad(gameObject);

        player = GameObject.Find("Player").GetComponent<playerStats>();
        lvlText = levelTextObj.GetComponent<Text>();
        goldText = goldTextObj.GetComponent<Text>();
        potionText = potionsTextObj.GetComponent<Text>();
    }
	
	// Update is called once per frame
	void Update () {
        hpBar.value = player.health;

        lvl = player.lvl;
        exp = player.exp;

        // The experience needed for a level is 40 × level², so at level 3 with 180 exp the bar
        // reads 180 / 360 = 0.5.
        expPercent = (exp / ((lvl * lvl) * 40));
        expBar.value = expPercent;

        lvlText.text = "Level " + player.lvl;
        goldText.text = "Gold: " + player.gold;
        potionText.text = "Potions: " + player.potions;
    }
}
