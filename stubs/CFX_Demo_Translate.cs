// Stand-in for Cartoon FX's demo script CFX_Demo_Translate (outside code): moves its object each frame
// along a direction at a speed, so that disabling it stops the motion.
using UnityEngine;

public class CFX_Demo_Translate : MonoBehaviour {

	public Vector3 direction = Vector3.up;
	public float speed = 1f;

	void Update () {
		transform.Translate(direction * speed * Time.deltaTime);
	}
}
