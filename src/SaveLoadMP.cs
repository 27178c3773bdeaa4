using UnityEngine;
using UnityEngine.UI;

	public class SaveLoadMP : MonoBehaviour
	{
		public Slider HPSlider;
		public Slider NitroSlider;

		// Use this for initialization
		void Start()
		{
			// Multiplayer armor uses its own key, but nitro is shared with single player.
			GlobalVar.ArmorMP = PlayerPrefs.GetFloat("armorMP");
			GlobalVar.Nitro = PlayerPrefs.GetFloat("nitro");
		}

		// Update is called once per frame
		void Update()
		{
			// Sliders follow GlobalVar every frame.
			HPSlider.value = GlobalVar.ArmorMP;
			NitroSlider.value = GlobalVar.Nitro;
		}
	}
