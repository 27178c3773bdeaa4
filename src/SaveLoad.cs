using UnityEngine;
using UnityEngine.UI;


	public class SaveLoad : MonoBehaviour
	{
		public Slider HPSlider;
		public Slider NitroSlider;

		// Use this for initialization
		void Start()
		{
			// Read once on start; a missing key gives 0.
			GlobalVar.Armor = PlayerPrefs.GetFloat("armor");
			GlobalVar.Nitro = PlayerPrefs.GetFloat("nitro");
		}

		// Update is called once per frame
		void Update()
		{
			// Sliders follow GlobalVar every frame.
			HPSlider.value = GlobalVar.Armor;
			NitroSlider.value = GlobalVar.Nitro;
		}
	}
