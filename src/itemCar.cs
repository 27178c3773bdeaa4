/*
 * Same click-to-buy flow as item, but for a car keyed by carName and with no sounds. A click hides
 * the panel if the key is already 1; otherwise it rebinds the panel's button to buyClick. A
 * purchase needs GlobalVar.MoneyMP of at least price, then sets the key to 1 and saves the reduced
 * money. If money is short, only the "notBuy" animation plays.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class itemCar : MonoBehaviour
{
	public int price;
	public int index;
	private Text coins;
	public GameObject buyUI;
	private Button buyButton;
	public Animation animBuy;
	public string carName;

	private void Start()
	{
		EventTrigger eventTrigger = GetComponent<EventTrigger>();
		EventTrigger.Entry entry = new EventTrigger.Entry();
		entry.eventID = EventTriggerType.PointerClick;
		entry.callback.AddListener(delegate(BaseEventData data)
		{
			OnPointerClick((PointerEventData)data);
		});
		eventTrigger.triggers.Add(entry);
		buyButton = buyUI.GetComponent<Button>();
		if (buyUI.activeSelf)
		{
			buyUI.SetActive(false);
		}
		coins = buyUI.GetComponentInChildren(typeof(Text)) as Text;
	}

	private void Update()
	{
	}

	public void buyClick(int inx)
	{
		if (GlobalVar.MoneyMP >= price)
		{
			PlayerPrefs.SetInt(carName, 1);
			GlobalVar.MoneyMP -= price;
			PlayerPrefs.SetInt("money", GlobalVar.MoneyMP);
			buyUI.SetActive(false);
		}
		else
		{
			animBuy.Play("notBuy");
		}
	}

	public void OnPointerClick(PointerEventData data)
	{
		// PlayerPrefs returns 0 for a key never saved, so an unknown car counts as not owned.
		if (PlayerPrefs.GetInt(carName) == 1)
		{
			buyUI.SetActive(false);
			return;
		}
		buyUI.SetActive(true);
		buyButton.onClick.RemoveAllListeners();
		buyButton.onClick.AddListener(delegate
		{
			buyClick(index);
		});
		coins.text = price + " ARM\nBUY";
	}

	public void freeSet()
	{
		buyUI.SetActive(false);
	}
}
