/*
 * Toggles the global water vertex displacement shader keywords so they follow whether this
 * component is enabled.
 */
using UnityEngine;

[RequireComponent (typeof(WaterBase))]
[ExecuteInEditMode]

public class Displace : MonoBehaviour
{
	public Displace () {}

	/// <summary>
	/// Runs the matching toggle once at load, so the keyword pair is set even if the component
	/// starts disabled.
	/// </summary>
	public void Awake () {
		if(enabled) {
			OnEnable();
		} else {
			OnDisable();
		}
	}

	public void OnEnable () {
		Shader.EnableKeyword("WATER_VERTEX_DISPLACEMENT_ON");
		Shader.DisableKeyword("WATER_VERTEX_DISPLACEMENT_OFF");
	}

	public void OnDisable () {
		Shader.EnableKeyword("WATER_VERTEX_DISPLACEMENT_OFF");
		Shader.DisableKeyword("WATER_VERTEX_DISPLACEMENT_ON");
	}
}
