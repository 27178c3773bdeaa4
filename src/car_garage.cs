/*
 * Runs the garage screen: it seeds default saved values on the first launch, shows one of four
 * cars picked with the arrow buttons, and offers to buy any car not owned yet. Each frame Update
 * reads currentCar and turns on only that car's model and set object. If the car's PlayerPrefs
 * flag is 1, it saves that car as "Car"; otherwise it shows the buy panel wired to buyClick. Money
 * lives in GlobalVar.MoneyMP and is written back to "money" after a purchase. While custom is
 * true, Update leaves the car display alone so the customization panel can stay open.
 */
using UnityEngine;
using UnityEngine.UI;

public class car_garage : MonoBehaviour
{
	public AudioClip nBuy;
	public AudioClip yBuy;
	public AudioSource audioCam;
	/// <summary>
	/// Every car costs this same amount; buyClick checks and deducts it, and Update prints it on
	/// the buy button.
	/// </summary>
	private int price = 5000;
	public string carName;
	public Animation animBuy;
	private Button buyButton;
	public int index;
	public GameObject[] shotgun;
	public GameObject[] rocket;
	public GameObject[] plasma;
	public GameObject buggy;
	public GameObject truck;
	public GameObject bmw;
	public GameObject mustang;
	public GameObject buggySet;
	public GameObject truckSet;
	public GameObject bmwSet;
	public GameObject mustangSet;
	public GameObject weaponPanel;
	public bool swap = true;
	/// <summary>
	/// In Update, 1 to 4 mean Mustang, BMW, Truck and Buggy; NextCar and PrevCar clamp it to that
	/// range instead of wrapping.
	/// </summary>
	private int currentCar = 1;
	public Image bg_black;
	public bool custom;
	public Animation customiz;
	public Text money;
	public Slider nitroGUI;
	public Slider armorGUI;
	public GameObject buyUI;
	private Text coins;
	public GameObject customObject;
	public GameObject left;
	public GameObject right;
	/// <summary>
	/// Read from "firstRunMP"; a 0 means the key was never saved, which is how Awake detects the
	/// first launch.
	/// </summary>
	private int firstRun;
	public Text nick;

	private void Awake()
	{
		nick.text = Social.localUser.userName;
		firstRun = PlayerPrefs.GetInt("firstRunMP");
		Debug.Log(firstRun);
		// First launch: every car gets set 1, only the Mustang is owned, armor and nitro start at
		// 100 and money at 0. "firstRunMP" is written last, so later launches skip this block.
		if (firstRun == 0)
		{
			PlayerPrefs.SetInt("setBMW", 1);
			PlayerPrefs.SetInt("setBuggy", 1);
			PlayerPrefs.SetInt("setTruck", 1);
			PlayerPrefs.SetInt("setMustang", 1);
			PlayerPrefs.SetInt("BMW", 0);
			PlayerPrefs.SetInt("Buggy", 0);
			PlayerPrefs.SetInt("Truck", 0);
			PlayerPrefs.SetInt("Mustang", 1);
			PlayerPrefs.SetFloat("armorMP", 100f);
			PlayerPrefs.SetFloat("nitro", 100f);
			PlayerPrefs.SetInt("money", 0);
			PlayerPrefs.SetInt("weapon", 0);
			PlayerPrefs.SetInt("firstRunMP", 1);
		}
	}

	private void Start()
	{
		coins = buyUI.GetComponentInChildren(typeof(Text)) as Text;
		left.SetActive(true);
		right.SetActive(true);
		nitroGUI.value = PlayerPrefs.GetFloat("nitro");
		armorGUI.value = PlayerPrefs.GetFloat("armorMP");
		GlobalVar.MoneyMP = PlayerPrefs.GetInt("money");
		// A stored 0 (no saved car) falls back to 1, the Mustang, so the switch in Update always
		// matches a case.
		currentCar = PlayerPrefs.GetInt("Car");
		if (currentCar == 0)
		{
			currentCar = 1;
		}
		bg_black.CrossFadeAlpha(0f, 1f, false);
		custom = false;
		buyButton = buyUI.GetComponent<Button>();
	}

	public void NextCar()
	{
		if (currentCar < 4)
		{
			currentCar++;
		}
		swap = true;
	}

	public void PrevCar()
	{
		if (currentCar > 1)
		{
			currentCar--;
		}
		swap = true;
	}

	public void Custom()
	{
		// Opening customization hides the arrows so the car can't change underneath it; closing
		// brings them back and also hides the buy panel.
		if (!custom)
		{
			customiz.Play("Customization");
			custom = true;
			left.SetActive(false);
			right.SetActive(false);
		}
		else
		{
			customiz.Play("CustomizationReverse");
			custom = false;
			left.SetActive(true);
			right.SetActive(true);
			buyUI.SetActive(false);
		}
	}

	private void Update()
	{
		// The money label and the turntable spin of 10 degrees per second update every frame, even
		// during customization.
		money.text = GlobalVar.MoneyMP.ToString();
		transform.Rotate(Vector3.up * 10f * Time.deltaTime);
		if (!custom)
		{
			switch (currentCar)
			{
			case 1:
				index = 12;
				buggy.SetActive(false);
				truck.SetActive(false);
				bmw.SetActive(false);
				mustang.SetActive(true);
				buggySet.SetActive(false);
				truckSet.SetActive(false);
				bmwSet.SetActive(false);
				mustangSet.SetActive(true);
				// An owned car is saved as "Car" just by being shown, and the customize button
				// works only for owned cars.
				if (PlayerPrefs.GetInt("Mustang") == 1)
				{
					customObject.GetComponent<Button>().enabled = true;
					PlayerPrefs.SetInt("Car", 1);
					buyUI.SetActive(false);
				}
				else
				{
					carName = "Mustang";
					customObject.GetComponent<Button>().enabled = false;
					buyUI.SetActive(true);
					// Listeners are cleared before one is added, so each click calls buyClick only
					// once even though Update rebinds the button every frame. carName, set just
					// above, is the PlayerPrefs key that buyClick marks as owned.
					buyButton.onClick.RemoveAllListeners();
					buyButton.onClick.AddListener(delegate
					{
						buyClick(index);
					});
					coins.text = price + " ARM\nBUY";
				}
				break;
			case 2:
				index = 13;
				buggy.SetActive(false);
				truck.SetActive(false);
				bmw.SetActive(true);
				mustang.SetActive(false);
				buggySet.SetActive(false);
				truckSet.SetActive(false);
				bmwSet.SetActive(true);
				mustangSet.SetActive(false);
				if (PlayerPrefs.GetInt("BMW") == 1)
				{
					customObject.GetComponent<Button>().enabled = true;
					PlayerPrefs.SetInt("Car", 2);
					buyUI.SetActive(false);
				}
				else
				{
					carName = "BMW";
					customObject.GetComponent<Button>().enabled = false;
					buyUI.SetActive(true);
					buyButton.onClick.RemoveAllListeners();
					buyButton.onClick.AddListener(delegate
					{
						buyClick(index);
					});
					coins.text = price + " ARM\nBUY";
				}
				break;
			case 3:
				index = 14;
				buggy.SetActive(false);
				truck.SetActive(true);
				bmw.SetActive(false);
				mustang.SetActive(false);
				buggySet.SetActive(false);
				truckSet.SetActive(true);
				bmwSet.SetActive(false);
				mustangSet.SetActive(false);
				if (PlayerPrefs.GetInt("Truck") == 1)
				{
					customObject.GetComponent<Button>().enabled = true;
					PlayerPrefs.SetInt("Car", 3);
					buyUI.SetActive(false);
				}
				else
				{
					carName = "Truck";
					customObject.GetComponent<Button>().enabled = false;
					buyUI.SetActive(true);
					buyButton.onClick.RemoveAllListeners();
					buyButton.onClick.AddListener(delegate
					{
						buyClick(index);
					});
					coins.text = price + " ARM\nBUY";
				}
				break;
			case 4:
				index = 15;
				buggy.SetActive(true);
				truck.SetActive(false);
				bmw.SetActive(false);
				mustang.SetActive(false);
				buggySet.SetActive(true);
				truckSet.SetActive(false);
				bmwSet.SetActive(false);
				mustangSet.SetActive(false);
				if (PlayerPrefs.GetInt("Buggy") == 1)
				{
					customObject.GetComponent<Button>().enabled = true;
					PlayerPrefs.SetInt("Car", 4);
					buyUI.SetActive(false);
				}
				else
				{
					carName = "Buggy";
					customObject.GetComponent<Button>().enabled = false;
					buyUI.SetActive(true);
					buyButton.onClick.RemoveAllListeners();
					buyButton.onClick.AddListener(delegate
					{
						buyClick(index);
					});
					coins.text = price + " ARM\nBUY";
				}
				break;
			}
		}
	}

	/// <summary>
	/// Hides every weapon model, then shows only the chosen group and saves its number under
	/// "weapon". 0 means no weapon; a value outside 0 to 3 leaves all hidden and saves nothing.
	/// </summary>
	public void SetWeapon(int set)
	{
		ResetWeapon();
		switch (set)
		{
		case 0:
		{
			foreach (GameObject weapon in shotgun)
			{
				weapon.SetActive(false);
			}
			foreach (GameObject weapon in rocket)
			{
				weapon.SetActive(false);
			}
			foreach (GameObject weapon in plasma)
			{
				weapon.SetActive(false);
			}
			PlayerPrefs.SetInt("weapon", 0);
			break;
		}
		case 1:
		{
			foreach (GameObject weapon in shotgun)
			{
				weapon.SetActive(true);
			}
			PlayerPrefs.SetInt("weapon", 1);
			break;
		}
		case 2:
		{
			foreach (GameObject weapon in rocket)
			{
				weapon.SetActive(true);
			}
			PlayerPrefs.SetInt("weapon", 2);
			break;
		}
		case 3:
		{
			foreach (GameObject weapon in plasma)
			{
				weapon.SetActive(true);
			}
			PlayerPrefs.SetInt("weapon", 3);
			break;
		}
		}
	}

	private void ResetWeapon()
	{
		foreach (GameObject weapon in plasma)
		{
			weapon.SetActive(false);
		}
		foreach (GameObject weapon in rocket)
		{
			weapon.SetActive(false);
		}
		foreach (GameObject weapon in shotgun)
		{
			weapon.SetActive(false);
		}
	}

	public void buyClick(int inx)
	{
		// With enough money, the car's key is set to 1 and the price is deducted both in GlobalVar
		// and in "money", e.g. 7200 becomes 2200. Otherwise a sound and the "notBuy" animation
		// play and nothing is saved; the next Update picks up the new ownership flag.
		if (GlobalVar.MoneyMP >= price)
		{
			audioCam.PlayOneShot(yBuy);
			PlayerPrefs.SetInt(carName, 1);
			GlobalVar.MoneyMP -= price;
			PlayerPrefs.SetInt("money", GlobalVar.MoneyMP);
			buyUI.SetActive(false);
		}
		else
		{
			audioCam.PlayOneShot(nBuy);
			animBuy.Play("notBuy");
		}
		swap = true;
	}

	public void Swap()
	{
		swap = true;
	}
}
