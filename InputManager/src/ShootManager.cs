/*
 * Fires shots at a limited rate by cycling through a ring of up to 20 lazily created copies of the
 * shot prefab. Each shot repositions and relaunches the next slot.
 */
using UnityEngine;

public class ShootManager {
	private static float shotTime;
	private static float shotRate = 0.09f;
	private static Rigidbody[] shots;
	private static int currentShoot;

	public static void Shoot(Rigidbody shootRigidbody,Transform fromPosition) {
		// Keeping the remainder after adding shotRate lets shots average 0.09 s apart at any frame
		// rate, with at most one shot per call.
		shotTime -= Time.deltaTime;
		if (shotTime<0) {
			shotTime += shotRate;
			if (shots==null) {
				shots = new Rigidbody[20];
				for (int i=0;i<shots.Length;i++) {
					shots[i] = null;
				}
			}
			// Wraps around, so the 21st shot reuses slot 0.
			if (currentShoot>=shots.Length) currentShoot=0;
			if (shots[currentShoot]==null) {
				shots[currentShoot] = MonoBehaviour.Instantiate(shootRigidbody) as Rigidbody;
				// Activated in case the prefab is stored inactive.
				shots[currentShoot].gameObject.SetActive(true);
			}
			shots[currentShoot].transform.position = fromPosition.position + 0.5f * fromPosition.forward - 0.5f * fromPosition.up;
			// Mostly forward with a slight upward component, at about 50.25 units per second.
			shots[currentShoot].velocity = (fromPosition.forward + (fromPosition.up*0.1f))*50;
			currentShoot++;
		}
	}
}
