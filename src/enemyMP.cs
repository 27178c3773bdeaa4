/*
 * Same armor logic as enemyHP, but with no health bar and with the "MP" projectile tags. Hits cost
 * 10, 15 or 20 and tell the projectile "Hit". Collisions cost 7 against "Enemy" or "Player"
 * objects and 2 against a "Wall". At 0 armor the car's control is switched off once.
 */
using UnityEngine;

public class enemyMP : MonoBehaviour
{
	public float enemyArmor;
	public bool destroyEnemy;

	private void Start()
	{
		enemyArmor = 100f;
	}

	private void Update()
	{
		if (enemyArmor <= 0f && gameObject.GetComponent<RCC_CarControllerV3>().canControl && !destroyEnemy)
		{
			gameObject.GetComponent<RCC_CarControllerV3>().canControl = false;
			destroyEnemy = true;
		}
	}

	private void OnTriggerEnter(Collider other)
	{
		if (other.tag == "BulletMP")
		{
			enemyArmor -= 10f;
			other.SendMessage("Hit");
		}
		if (other.tag == "RocketMP")
		{
			enemyArmor -= 15f;
			other.SendMessage("Hit");
		}
		if (other.tag == "PlazmaMP")
		{
			enemyArmor -= 20f;
			other.SendMessage("Hit");
		}
	}

	private void OnCollisionEnter(Collision other)
	{
		if (other.gameObject.tag == "Enemy")
		{
			enemyArmor -= 7f;
		}
		if (other.gameObject.tag == "Player")
		{
			enemyArmor -= 7f;
		}
		if (other.gameObject.tag == "Wall")
		{
			enemyArmor -= 2f;
		}
	}
}
