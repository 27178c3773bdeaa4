/*
 * Receives UI pointer events on its object. A click plays the impact clip through the AudioSource
 * on the same object, which is fetched in Start. Enter, exit and release only log, and press and
 * select do nothing.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class event_catcher : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerClickHandler, IPointerEnterHandler, IPointerExitHandler, ISelectHandler
{
	public AudioClip impact;

	private AudioSource audio;

	private void Start()
	{
		audio = GetComponent<AudioSource>();
	}

	private void Update()
	{
	}

	public void OnPointerEnter(PointerEventData eventData)
	{
		Debug.Log("OnPointerEnter");
	}

	public void OnPointerExit(PointerEventData eventData)
	{
		Debug.Log("OnPointerExit");
	}

	public void OnPointerClick(PointerEventData eventData)
	{
		// A volume scale of 1 plays the clip at the source's own volume.
		audio.PlayOneShot(impact, 1f);
	}

	public void OnPointerDown(PointerEventData eventData)
	{
	}

	public void OnPointerUp(PointerEventData eventData)
	{
		Debug.Log("OnPointerUp");
	}

	public void OnSelect(BaseEventData eventData)
	{
	}
}
