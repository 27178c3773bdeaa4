/*
 * A shop item that, when clicked, opens a buy panel showing its price, unless its itemName key in
 * PlayerPrefs is already 1. Start wires the click by adding a PointerClick entry to the object's
 * EventTrigger, so that component must be present. Buying compares GlobalVar.MoneyMP with price,
 * then marks the item owned and saves the reduced money.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class item : MonoBehaviour
{
	public int index;
	public int price;
	private bool isBuying;
	public bool itsSet;
	private Text coins;
	public GameObject buyUI;
	private Button buyButton;
	public string itemName;
	public Animation animBuy;
	public AudioClip nBuy;
	public AudioClip yBuy;
	public AudioSource audioCam;

	private void Start()
	{
		// While "firstRunMP" is still 0, the item's ownership key is reset to not owned.
		if (PlayerPrefs.GetInt("firstRunMP") == 0)
		{
			PlayerPrefs.SetInt(itemName, 0);
		}
		EventTrigger eventTrigger = GetComponent<EventTrigger>();
		EventTrigger.Entry entry = new EventTrigger.Entry();
		entry.eventID = EventTriggerType.PointerClick;
		entry.callback.AddListener(delegate(BaseEventData data)
		{
			OnPointerClick((PointerEventData)data);
		});
		eventTrigger.triggers.Add(entry);
		buyButton = buyUI.GetComponent<Button>();
		// The panel starts hidden; coins is the first Text found under it and shows the price.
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
			audioCam.PlayOneShot(yBuy);
			PlayerPrefs.SetInt(itemName, 1);
			GlobalVar.MoneyMP -= price;
			PlayerPrefs.SetInt("money", GlobalVar.MoneyMP);
			buyUI.SetActive(false);
		}
		else
		{
			audioCam.PlayOneShot(nBuy);
			animBuy.Play("notBuy");
		}
	}

	public void OnPointerClick(PointerEventData data)
	{
		if (PlayerPrefs.GetInt(itemName) == 1)
		{
			buyUI.SetActive(false);
			return;
		}
		buyUI.SetActive(true);
		// Removing old listeners lets one buy button serve several items: only the last clicked
		// item's buyClick stays attached.
		buyButton.onClick.RemoveAllListeners();
		buyButton.onClick.AddListener(delegate
		{
			buyClick(index);
		});
		coins.text = price + " ARM\nBUY";
	}
}
