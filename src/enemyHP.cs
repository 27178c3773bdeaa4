/*
 * Tracks an enemy car's armor from 100, shows it on a health slider turned toward the main camera,
 * and takes control away from the car once armor reaches 0. Trigger hits lower armor by 10, 15 or
 * 20 by projectile tag, and by 15 for "player". A collision with a "Player" object costs 7.
 */
using UnityEngine;
using UnityEngine.UI;

public class enemyHP : MonoBehaviour
{
	public float enemyArmor;
	public Slider sliderHP;
	public GameObject HPbar;
	public bool destroyEnemy;

	private void Start()
	{
		enemyArmor = 100f;
	}

	private void Update()
	{
		sliderHP.value = enemyArmor;
		HPbar.transform.LookAt(Camera.main.transform);
		// destroyEnemy makes the shutdown run only once; armor isn't clamped and can drop below 0.
		if (enemyArmor <= 0f && gameObject.GetComponent<RCC_CarControllerV3>().canControl && !destroyEnemy)
		{
			gameObject.GetComponent<RCC_CarControllerV3>().canControl = false;
			destroyEnemy = true;
		}
	}

	private void OnTriggerEnter(Collider other)
	{
		if (other.tag == "Bullet")
		{
			enemyArmor -= 10f;
			other.SendMessage("Hit");
		}
		if (other.tag == "Rocket")
		{
			enemyArmor -= 15f;
			other.SendMessage("Hit");
		}
		if (other.tag == "Plazma")
		{
			enemyArmor -= 20f;
			other.SendMessage("Hit");
		}
		if (other.tag == "player")
		{
			enemyArmor -= 15f;
			other.SendMessage("impact");
		}
	}

	private void OnCollisionEnter(Collision other)
	{
		if (other.gameObject.tag == "Player")
		{
			enemyArmor -= 7f;
		}
	}
}
