using UnityEngine;

public class Followe : MonoBehaviour {

    [SerializeField]GameObject target;

	// Update is called once per frame
	void Update ()
    {
        Vector3 pos=target.transform.position;
        // Tracks the target on the ground plane, with height always pinned to zero.
        transform.position = new Vector3(pos.x, 0, pos.z);
	}
}
