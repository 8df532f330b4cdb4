/*
 * Each frame, casts a fixed 10-unit forward ray from (0,0,-8) against only this object's collider,
 * drawing it and logging any hit.
 */
using UnityEngine;

public class RaycastTest : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		CheckHit();
	}
	
	private void CheckHit(){
		Ray ray = new Ray();
		ray.origin = new Vector3(0, 0, -8);
		ray.direction = Vector3.forward;
		float maxDistance = 10;
		Vector3 vEnd = ray.direction;
		// Scaling makes the drawn line match the tested length, ending at (0,0,2).
		vEnd *= maxDistance;
		Debug.DrawRay(ray.origin, vEnd);
		
		RaycastHit hi;
		if (this.collider.Raycast(ray, out hi, maxDistance)){
			Log.Info("Hit Lay " + this.name + " " + hi);
		}
	}
}
