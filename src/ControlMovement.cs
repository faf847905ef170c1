/*
 * Moves one animal between waypoints on demand: MoveFwd or MoveBack steps the target index with
 * wraparound and starts a run, and Update steers toward that waypoint until it is within
 * StopDistance, then stops and plays an idle animation chosen by the object's tag.
 */
using UnityEngine;

public class ControlMovement : MonoBehaviour {
    public Transform[] Waypoints;
    /// <summary>
    /// Index of the target waypoint; it must be valid for Waypoints before the first Update.
    /// </summary>
    public int count;
    private Animation ThisAnimation;
    public float StopDistance;
    float distance;
    bool StartMovement;
    public float RotationSpeed;
    public float Speed;

    // Use this for initialization
    void Start() {
        StartMovement = false;
        ThisAnimation = this.gameObject.GetComponent<Animation>();
    }

    // Update is called once per frame
    void Update() {
        float dist = Vector3.Distance(this.transform.position, Waypoints[count].transform.position);

        if (dist > StopDistance && StartMovement == true) {
            // RotationSpeed is used as the Slerp fraction per frame, so 0.1 turns a tenth of the
            // remaining angle each frame whatever the frame time.
            this.transform.rotation = Quaternion.Slerp(this.transform.rotation,
            Quaternion.LookRotation(Waypoints[count].transform.position - this.transform.position), this.RotationSpeed);

            this.transform.position += this.transform.forward * Speed * Time.deltaTime;
        }
        else {
            // Once stopped, movement stays off until MoveFwd or MoveBack is called again.
            StartMovement = false;
            if (this.gameObject.tag == "Stag" || gameObject.tag == "Fox" || gameObject.tag == "Boar") {
                ThisAnimation.Play("idle1");
            }
            else if (this.gameObject.tag == "Bear") {
                ThisAnimation.Play("idle4Legs");
            }
            else if (this.gameObject.tag == "Wolf") {
                ThisAnimation.Play("idleLookAround");
            }
            else if (this.gameObject.tag == "Rhino") {
                ThisAnimation.Play("idleEat");
            }

        }


    }
    public void MoveFwd() {
        ThisAnimation.Play("run");
        // Wraps forward: with 5 waypoints, count 4 becomes 0; MoveBack wraps 0 to 4.
        if (count == Waypoints.Length - 1) {
            count = 0;
        }
        else {
            count++;
        }
        StartMovement = true;
    }
    public void MoveBack() {
        ThisAnimation.Play("run");
        if (count == 0) {
            count = Waypoints.Length - 1;
        }
        else {
            count--;
        }
        StartMovement = true;
    }
}
