// Stand-in for Realistic Car Controller's RCC_CarControllerV3: the fields the game sets and reads; car physics is not rebuilt.
using UnityEngine;

public class RCC_CarControllerV3 : MonoBehaviour
{
    public bool canControl = true;
    public float brakeInput;
    public float speed;
}
