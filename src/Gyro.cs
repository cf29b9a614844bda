/*
 * Builds the public move vector each frame from one of three sources: a UIJoystick when
 * UseJoystick is set, smoothed tilt measured against the zero stored by ResetAxes on Android, or
 * the Horizontal and Vertical axes elsewhere. With a UILabel attached, it only prints the tilt.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 스마트폰의 가속도를 측정해 캐릭터를 조종한다.
/// </summary>
public class Gyro : MonoBehaviour {

    public bool UseJoystick=false;
    [SerializeField]UIJoystick joystick;

	//initial position
	Vector3 zeroAc = Vector3.zero;
	Vector3 curAc = Vector3.zero;

    float GetAxisH = 0;
    float GetAxisV = 0;

	float sensH = 10.0f;
	float sensV = 10.0f;

	float smooth = 0.5f;

    public Vector3 move=Vector3.zero;
    public Vector3 stunt=Vector3.zero;
     
    //steer value
    float steer = 0;

	/// <summary>
	/// Resets the axes.
	/// </summary>
	public void ResetAxes()
	{
		Debug.Log ("ResetAxes");
		zeroAc  = Input.acceleration;
		curAc = Vector3.zero;
	}


	void Update () {


        if (UseJoystick)
        {
            float x = joystick.position.x;
            float z = joystick.position.y;


            // Joystick values outside -1..1 are set to zero rather than clamped, so an
            // out-of-range axis stops movement on that axis.
            if (x > 1.0f || x < -1.0f)
            {
                x = 0;
            }

            if (z > 1.0f || z < -1.0f)
            {
                z = 0;
            }

            move = new Vector3(x, 0, z);
            return;
        }


		// The lerp factor is deltaTime/smooth, so at 0.016 seconds per frame the reading moves
		// 0.032, about 3%, toward the new tilt.
		curAc = Vector3.Lerp(curAc, Input.acceleration - zeroAc, Time.deltaTime / smooth);

		GetAxisV = Mathf.Clamp(curAc.y * sensV, -1, 1);
		GetAxisH = Mathf.Clamp(curAc.x * sensH, -1, 1);


        if (GetComponent<UILabel>() != null)
        {
            GetComponent<UILabel>().text =
                "[FF0000]x : " + curAc.x.ToString("0.00") + "\n" +
                "[00FF00]y : " + curAc.y.ToString("0.00") + "\n" +
                "[0000FF]z : " + curAc.z.ToString("0.00");
        }

        else if (Application.platform == RuntimePlatform.Android)
        {
            float forword = Mathf.Abs(curAc.z*1.5f);

            // Tilting past -0.7 on z gives full reverse instead of the absolute-value forward
            // speed.
            if (curAc.z < -0.7f)
            {
                forword = -1;
            }

            move = new Vector3(curAc.x*2, curAc.y, forword);

            stunt = curAc;
        }
        else
        {
            move = new Vector3
                (Mathf.MoveTowards(steer, Input.GetAxis("Horizontal"), 1), curAc.y, Input.GetAxis("Vertical"));
        }
	}
}
