using UnityEngine;

public class chekpoint : MonoBehaviour {

	public bool isCheck;
	
	// Update is called once per frame
	void Update () 
	{}
}
