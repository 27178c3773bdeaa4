using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Plays the impact clip when clicked and only logs the other pointer events.
/// </summary>
public class event_catcher : MonoBehaviour, IPointerDownHandler, IEventSystemHandler, IPointerUpHandler, IPointerClickHandler, IPointerEnterHandler, IPointerExitHandler, ISelectHandler
{
	public AudioClip impact;

	private AudioSource audio;

	private void Start()
	{
		// Needs an AudioSource on the same object, or OnPointerClick fails on a null reference.
		audio = GetComponent<AudioSource>();
	}

	private void Update()
	{
	}

	public void OnPointerEnter(PointerEventData evd)
	{
		UnityEngine.Debug.Log("OnPointerEnter");
	}

	public void OnPointerExit(PointerEventData evd)
	{
		UnityEngine.Debug.Log("OnPointerExit");
	}

	public void OnPointerClick(PointerEventData evd)
	{
		audio.PlayOneShot(impact, 1f);
	}

	public void OnPointerDown(PointerEventData evd)
	{
	}

	public void OnPointerUp(PointerEventData evd)
	{
		UnityEngine.Debug.Log("OnPointerUp");
	}

	public void OnSelect(BaseEventData evd)
	{
	}
}
