/*
 * Each frame, including in the editor, copies the assigned light's forward direction into the
 * water material's _WorldLightDir.
 */
using UnityEngine;

[ExecuteInEditMode]
[RequireComponent (typeof(WaterBase))]
public class SpecularLighting : MonoBehaviour
{
	public Transform specularLight;
	private WaterBase waterBase;

	public SpecularLighting () {}

	public void Start () {
		waterBase = (WaterBase) gameObject.GetComponent(typeof(WaterBase));
	}

	public void Update () {
		// Fetches WaterBase again if Start has not set it, since this runs in edit mode too.
		if (!waterBase) {
			waterBase = (WaterBase) gameObject.GetComponent(typeof(WaterBase));	
		}

		if (specularLight && waterBase.sharedMaterial) {
			waterBase.sharedMaterial.SetVector("_WorldLightDir", specularLight.transform.forward);
		}
	}
}
