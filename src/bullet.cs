using UnityEngine;

/// <summary>
/// Moves along its parent's local forward axis, then destroys the parent, and itself with it, three
/// scaled-time seconds after Start.
/// </summary>
public class bullet : MonoBehaviour
{
float current;//time the bullet was spawned, used to limit its lifetime

//speed at which the bullet moves forward
[SerializeField] private float speed =1;

// Use this for initialization
void Start()
{
    // Lifetime counts from the first enabled frame, not from instantiation.
    current = Time.time;
}

// Update is called once per frame
void Update()
{
    //move the bullet object in the forward direction a little bit each frame to make them look like they are moving
    transform.localPosition += Vector3.forward*Time.deltaTime*speed;

    //once three seconds have passed since spawning, remove the bullet
    if(Time.time > current+3)
    {
        //kill the gameobject that holds the bullet
        DestroyObject(this.transform.parent.gameObject);
    }
}
}
