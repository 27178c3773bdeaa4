/*
 * Lowers the shared armor value on collisions, by 7 for each Enemy hit and 2 for each Wall hit.
 * Once armor reaches 0 or below, the car controller's canControl is switched off.
 */
using UnityEngine;

public class playerHP : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {

        if (GlobalVar.Armor <= 0 && gameObject.GetComponent<RCC_CarControllerV3>().canControl)
        {
            gameObject.GetComponent<RCC_CarControllerV3>().canControl = false;
        }
    }
    void OnCollisionEnter(Collision other)
    {
        if (other.gameObject.tag == "Enemy")
        {
            GlobalVar.Armor -= 7;

        }
        if (other.gameObject.tag == "Wall")
        {
            GlobalVar.Armor -= 2;

        }
    }
}
