/*
 * Each frame it sets this object's local position from the head's yaw and pitch, at 0.004 units
 * per degree and a fixed depth of 0.4.
 */
using UnityEngine;

public class HUD : MonoBehaviour
{
    
    Quaternion rotate_origin;

    Vector3 origin=Vector3.zero;
    [SerializeField]
    Transform head;

    float lastX;

    // Use this for initialization
    void Start()
    {
        origin = transform.position; 
        rotate_origin = transform.localRotation;
    }

    // Update is called once per frame
    void Update()
    {
        float xPos = 360 - head.transform.rotation.eulerAngles.y;

        if (head.transform.rotation.eulerAngles.y == 0)
            xPos = 0;


        // Angles from 180 up to 360 become negative, so a yaw of 30 gives 330 and then -30.
        if (xPos >= 180)
        {
            xPos = -(360 - xPos);
        }

        float yPos = 360 - head.transform.rotation.eulerAngles.x;

        if (head.transform.rotation.eulerAngles.x == 0)
            yPos = 0;


        if (yPos >= 180)
        {
            yPos = -(360 - yPos);
        }

        // Past ±30 degrees (0.12 / 0.004), x keeps its current local value.
        if (xPos*0.004f>0.12f || xPos * 0.004f < -0.12f)
        {
            xPos = transform.localPosition.x;
            transform.localPosition = new Vector3(xPos, yPos * -0.004f, 0.4f);

        }
        else
        {
            transform.localPosition = new Vector3(xPos * 0.004f, yPos * -0.004f, 0.4f);
        }
      }
    }
