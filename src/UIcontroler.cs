using UnityEngine;
using UnityEngine.UI;
public class UIcontroler : MonoBehaviour {
    public RCC_CarControllerV3 currentCarController;
    public Slider playerHP;
    public Slider playerNitro;
    public Slider speedMetr;
	// Use this for initialization
	void Start () 
    {
    }
	
	// Update is called once per frame
	void Update ()
    {
        // Sliders mirror GlobalVar.Armor and car speed every frame; currentCarController must be
        // assigned.
        playerHP.value = GlobalVar.Armor;
        speedMetr.value = currentCarController.speed;



    }
}
