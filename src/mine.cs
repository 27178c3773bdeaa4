/*
 * Plays a sound when an Enemy-tagged object enters this trigger and fills a slider while it stays.
 * After two seconds of contact it destroys the enemy and sends Mine to cam. Leaving early stops
 * the sound and resets progress.
 */
using UnityEngine;
using UnityEngine.UI;

public class mine : MonoBehaviour {
    AudioSource audio1;
    public Slider sliderUi;
    public GameObject panel;
    float sliderTime;
    public GameObject cam;
	
	void Start () {
        audio1 = GetComponent<AudioSource>();
        panel.SetActive(false);
        sliderTime = 0;
    }
	
	// Update is called once per frame
	void Update () {
        sliderUi.value = sliderTime;
	}

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Enemy")
        {
            audio1.Play();
        }
    }

    void OnTriggerStay(Collider other)
    {
        if (other.tag == "Enemy")
        {
            panel.SetActive(true);
            // Inside physics callbacks Time.deltaTime is the fixed step, so with a 0.02 s step the
            // two-second threshold takes 100 steps.
            sliderTime += Time.deltaTime;

            if (sliderTime >= 2)
            {
                audio1.Stop();
                Destroy(other.gameObject);
                sliderTime = 0;
                panel.SetActive(false);
                // SendMessage calls a method named Mine on components of cam; mission5 defines
                // such a method.
                cam.SendMessage("Mine");
            }
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.tag == "Enemy")
        {
            audio1.Stop();
            panel.SetActive(false);
            sliderTime = 0;
        }
    }
}
