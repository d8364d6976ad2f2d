// Stand-in for the water package's WaterBase: holds the water's shared material.
using UnityEngine;

public class WaterBase : MonoBehaviour
{
	public Material sharedMaterial;
}
