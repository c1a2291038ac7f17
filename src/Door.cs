/*
 * Swings a door open while DoorAgents stand in its trigger and shuts it once the last one leaves.
 * On entry the agent is registered and a ±90 degree swing is picked from the side of the door's
 * plane it came from; Update then eases the hinge toward that target.
 */
using System.Collections.Generic;

using UnityEngine;

public class Door : MonoBehaviour {
  public AudioClip mp3Open;
  public Transform hinge;
  private float open;
  private Vector4 passPlane;
  private List<DoorAgent> clients = new List<DoorAgent>();
  private float clientSpeed;
  private Quaternion initial_rotation;

  public void Start() {
    passPlane = transform.forward;
    // xyz is the door's forward normal and w the plane offset, so dot plus w gives a signed
    // distance.
    passPlane.w = -Vector3.Dot(transform.forward, transform.position);
    initial_rotation = transform.rotation;
  }

  public void Register(DoorAgent client, bool register) {
    DoorAgent client_ = null;
    foreach (var c in clients) {
      if (c == client) {
        client_ = c;
        break;

      }
    }

    // Adds only new non-null agents and removes only listed ones.
    if (register && !client_ && client)
      clients.Add(client);
    else if (client_ && !register)
      clients.Remove(client);
  }

  public void  OnTriggerEnter(Collider other) {
    DoorAgent agent = other.GetComponent < DoorAgent > ();

    if (!agent)
      return;

    clientSpeed = agent.mySpeed();
    Register(agent, true);

    // An agent in front of the plane gives 1 and one behind gives -1; exactly on the plane also
    // gives 1.
    float openDirection = Mathf.Sign(Vector3.Dot(passPlane, other.transform.position) + passPlane.w);

    OpenDoor(openDirection);
  }

  public void  OnTriggerExit(Collider other) {
    DoorAgent agent = other.GetComponent < DoorAgent > ();

    if (!agent)
      return;

    Register(agent, false);

    CloseDoor();
  }

  public virtual void  OpenDoor(float openDirection) {
    open = openDirection;

    float dist = Vector3.Distance(transform.position, Camera.main.transform.position);
    Vector3 soundPosition = Vector3.MoveTowards(transform.position, Camera.main.transform.position, dist * 0.75f);

    AudioSource.PlayClipAtPoint(this.mp3Open, soundPosition);
  }

  public virtual void  CloseDoor() {
    if (clients.Count == 0)
      open = 0;
  }

  public void  Update() {
    Quaternion rot;
    rot = new Quaternion();

    Quaternion currentRot = rot;
    currentRot = this.initial_rotation;

    if (open != 0)
      currentRot = this.initial_rotation * Quaternion.Euler(0, open * 90, 0);

    // Turns at clientSpeed*80 degrees per second, so a speed of 1 needs about 1.1 s for 90
    // degrees.
    hinge.rotation = Quaternion.RotateTowards(hinge.rotation, currentRot, clientSpeed * 80 * Time.deltaTime);
  }
}
