/*
 * Holds one static flag, false at load, readable from any script.
 */
using UnityEngine;

public class GameConstants : MonoBehaviour {
	public static bool soomlaInit = false;
	void Start () 
	{
	}
}
