using UnityEngine;

/// <summary>
/// Rides the bike from its Gyro's move: z the throttle, from -1 full reverse to 1 full ahead, x the steer.
/// </summary>
public class BikeControl : MonoBehaviour {

    public float maxSpeed = 150;
    public float turnSpeed = 90;

    public float speed = 0;
    // 0 rides backwards, 1 ahead.
    public int currentGear = 1;

    Gyro gyro;

	// Use this for initialization
	void Start ()
    {
        gyro = GetComponent<Gyro>();
	}

	// Update is called once per frame
	void Update ()
    {
        currentGear = gyro.move.z < 0 ? 0 : 1;
        speed = Mathf.Abs(gyro.move.z) * maxSpeed;

        transform.eulerAngles += new Vector3(0, gyro.move.x * turnSpeed * Time.deltaTime, 0);
        transform.position += transform.rotation * Vector3.forward * (currentGear == 0 ? -speed : speed) * Time.deltaTime;
	}
}
