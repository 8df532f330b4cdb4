using UnityEngine;

/// <summary>
/// Temporary script that's used for UnitHUD integration demonstration -- creates a new UnitHUD and positions it
/// over the target object. This should only be used for demonstration purposes. Normally you'd create a callback
/// in your own script that would listen to UnitManager's OnUnitSpawned and OnUnitDespawned delegates.
/// </summary>

[AddComponentMenu("NGUI/Examples/Add Unit HUD")]
public class AddUnitHUD : MonoBehaviour
{
	public GameObject prefab;

	void Start ()
	{
		// With no prefab, nothing is created, but the component is still removed below.
		if (prefab != null)
		{
			// The camera is looked up from the prefab's layer, so the prefab must sit on a layer
			// an NGUI UICamera draws.
			UICamera cam = UICamera.FindCameraForLayer(prefab.layer);

			if (cam != null)
			{
				GameObject camObject = cam.gameObject;
				GameObject hudObject = Instantiate(prefab) as GameObject;
				Transform node = hudObject.transform;

				// Parent the object to the camera
				node.parent = camObject.transform;
				// The local transform is reset after parenting so the HUD starts at the camera
				// origin at unit scale.
				node.localPosition = Vector3.zero;
				node.localRotation = Quaternion.identity;
				node.localScale = Vector3.one;

				UnitHUD hud = hudObject.GetComponent<UnitHUD>();

				if (hud != null)
				{
					// The HUD follows this object.
					hud.target = transform;
				}
			}
			else
			{
				Debug.LogWarning("No camera found for layer " + LayerMask.LayerToName(prefab.layer), gameObject);
			}
		}

		// This script does its job and is now removed
		Destroy(this);
	}
}
