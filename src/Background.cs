/*
 * Once this object sits 30 units above or below reference, moves reference 30 units past it on y,
 * keeping reference's x and setting z to 7.
 */
using UnityEngine;

public class Background : MonoBehaviour {

	public Transform reference;

	// Update is called once per frame
	void Update () {
		if(transform.position.y >= reference.position.y + 30) {
			Vector3 pos = new Vector3(reference.position.x, (transform.position.y + 30), 7);
			reference.position = pos;

		} else if (transform.position.y <= reference.position.y - 30) {
			Vector3 pos = new Vector3(reference.position.x, (transform.position.y - 30), 7);
			reference.position = pos;
		}
	}
}
