/*
 * Counts an opponent's laps from its trigger entries. A Respawn-tagged trigger arms Check, and
 * only the next Finish-tagged trigger adds a lap.
 */
using UnityEngine;
using UnityEngine.UI;

public class enemyLap : MonoBehaviour {
    //check player next checkpoint
    public bool Check, Final;
    public int lapCount;


    void Update()
    {
    }

    void OnTriggerEnter(Collider myTrigger)
    {

        if (myTrigger.gameObject.tag == "Respawn")
        {
            Check = true;
        }
        if (myTrigger.gameObject.tag == "Finish" && Check == true)
        {
            Check = false;
            lapCount++;

        }
      
    }
}
