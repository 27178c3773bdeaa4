/*
 * Static fields hold nitro, armor, money and a set name, readable and writable from any script.
 */
using UnityEngine;

public static class GlobalVar 
{
	public static float Nitro;
	public static float Armor;
	public static float NitroMP;
	public static float ArmorMP;
	public static int MoneyMP;
	public static string currentSet;

}
