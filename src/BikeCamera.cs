/*
 * Each frame, widens the camera's field of view with the target's BikeControl speed and places the
 * camera in a smoothed chase view or at a fixed point, cycled with the C key.
 */
using UnityEngine;
using UnityEngine.UI;
 
public class BikeCamera : MonoBehaviour {
public Transform target;
 public Transform[] cameraSwitchView;
 public GUISkin GUISkin;
     float yVelocity = 0.0F;
     float xVelocity = 0.0F;
     float backAngle =0;
     public float smooth = 0.3F;
     public float distance = 5;
     public float haight = 5;
     public float Angle = 20;
     /// <summary>
     /// Switch 0 selects the chase view, and n above 0 selects cameraSwitchView[n-1].
     /// </summary>
     int Switch=1;
    public LayerMask lineOfSightMask = 0;
 
         void Update ()
         {
 
 BikeControl BC = target.GetComponent<BikeControl>();
 Camera[] cam = transform.GetComponentsInParent<Camera>();
         foreach (Camera cm in cam) {
         // A speed of 200 gives 80 degrees, and 400 is clamped to 90.
         cm.fieldOfView = Mathf.Clamp(BC.speed/10+60,60, 90);
         }
 
         if (Input.GetKeyDown(KeyCode.C)) {
             Switch += 1;
             // With three views, presses step 1, 2, 3, then wrap to 0.
             if (Switch > cameraSwitchView.Length) {
                 Switch = 0;
             }
         }
 
 
 if ( Switch==0){
  // In gear 0 above speed 2, the yaw turns 180 degrees so the camera sits ahead of the bike.
  if (BC.currentGear == 0 && BC.speed > 2)
  {
   backAngle = 180;
  }
  else {backAngle = 0;}
 
 
        float  yAngle = Mathf.SmoothDampAngle(transform.eulerAngles.y, target.eulerAngles.y+backAngle, ref yVelocity, smooth); // smooth damp angle
 
  // find position
  Vector3 position = target.position; //old target position (and new)
  position += Quaternion.Euler(0, yAngle, 0) * new Vector3(0, 0, -distance); //take on old rotation*circling radius
 
  // and angle
  transform.eulerAngles = new Vector3(Angle, yAngle, 0);
 
  // adust if there is something in our way to avoid it
  Vector3 viewVector = transform.rotation * -Vector3.forward;
  // The ray starts haight above the target, so an obstacle shortens the offset.
  float _distance = AdjustLineOfSight(target.position + new Vector3(0, haight, 0), viewVector );
  
 transform.position = target.position + new Vector3(0, haight, 0) + viewVector *_distance;
  }
  else {
  // Only position is copied here, and rotation is left unchanged.
  transform.position = cameraSwitchView[Switch-1].position;
 }
  }
  
       private float AdjustLineOfSight(Vector3 target, Vector3 direction)
  {
   RaycastHit hit;
  
   // Hits beyond distance are ignored, so the camera never moves farther than its normal offset.
   if (Physics.Raycast(target, direction, out hit, distance, lineOfSightMask.value))
   {
       return hit.distance;
   }
   else
   {
       return distance;
   }
  }
}
