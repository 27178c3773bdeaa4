/*
 * Handles a networked car's damage on its owner's client. Trigger contacts with other players'
 * projectiles send them Hit, and rockets also lift the car. Collisions lower the shared armour
 * value in GlobalVar.ArmorMP. Update watches that value; once it is zero or less, it saves armour
 * and nitro to PlayerPrefs and takes control away from the car.
 */
using UnityEngine;
public class DamageMP : Photon.MonoBehaviour {
    AudioSource audio1;
    // Use this for initialization
    void Start () {
        audio1 = GetComponent<AudioSource>();
    }

    void Update()
    {
        if(GlobalVar.ArmorMP <= 0)
        {
            // canControl also acts as a done flag, so the PlayerPrefs save runs once rather than
            // every frame.
            if (gameObject.GetComponent<RCC_CarControllerV3>().canControl == true)
            {
                PlayerPrefs.SetFloat("armorMP", 0);
                PlayerPrefs.SetFloat("nitroMP", GlobalVar.NitroMP);
                gameObject.GetComponent<RCC_CarControllerV3>().canControl = false;
            }
        }
    }
        void OnTriggerEnter(Collider other)
    {
        // Only the owning client resolves hits, so each shot is handled by one copy of the car and
        // not by every copy.
        if (photonView.owner != PhotonNetwork.player)
            return;
        if (other.tag == "Bullet")
        {
            BulletMP bullet = other.GetComponent<BulletMP>();
            // Shots owned by the same player as this car are ignored, so a car is not hit by its
            // own fire.
            if (photonView.owner != bullet.photonView.owner)
            {
                other.SendMessage("Hit");
            }

           
           
        }
        if (other.tag == "Rocket")
        {
            audio1.Play();
            RocketMP rocket = other.GetComponent<RocketMP>();
            if (photonView.owner != rocket.photonView.owner)
            {
                GetComponent<Rigidbody>().AddForceAtPosition(Vector3.up * rocket.impact, other.transform.position, ForceMode.Impulse);
                other.SendMessage("Hit");
            }
 
        }
        if (other.tag == "Plazma")
        {
            audio1.Play();
            PlasmaMP plasma = other.GetComponent<PlasmaMP>();
            if (photonView.owner != plasma.photonView.owner)
            {
                other.SendMessage("Hit");
            }
           
        }
    }
    void OnCollisionEnter(Collision other)
    {
  
        // Only the owning client's car wears the local armour, so remote copies ignore collisions.
        if (photonView.owner != PhotonNetwork.player)
            return;
        if (other.gameObject.tag == "Enemy")
        {
            // Hits on Enemy or Player cost 7 armour and walls cost 2; for example, 100 armour
            // falls to 93 after one car crash.
            GlobalVar.ArmorMP -= 7f;

        }

        if (other.gameObject.tag == "Player")
        {
            GlobalVar.ArmorMP -= 7f;
        }
        if (other.gameObject.tag == "Wall")
        {
            GlobalVar.ArmorMP -= 2f;
        }
    }
}
