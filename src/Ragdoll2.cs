/*
 * Turns a character into a physics ragdoll on death and later clears it away. Start gathers every
 * Rigidbody under the object and makes each one kinematic. On frees them, kicks the head away from
 * the attacker and records the frame. Update starts Blood about 150 frames later. Blood spawns
 * blood decals and reloads the level if this is the Hero; otherwise, after 60 more seconds, it
 * freezes the ragdoll and strips the physics components.
 */
using UnityEngine;
using System.Collections;

public class Ragdoll2 : MonoBehaviour {

	//references
	public Component[] c;	//All joints of a character

	public void Start(){
		c = GetComponentsInChildren(typeof(Rigidbody));
        Off();

    }
	
	public void On(GameObject attacker){
        // Trigger colliders within 1.6 units, except doors, are cloned as invisible non-trigger
        // colliders, each destroyed after 75 seconds.
        Collider[] hitColliders = Physics.OverlapSphere(transform.position, 1.6f);
        for (int i = 0; i < hitColliders.Length; i++)
        {
            if ((hitColliders[i].isTrigger == true) && (hitColliders[i].tag!="Door"))
            {
                GameObject copy = hitColliders[i].gameObject;
                GameObject clon = (GameObject)(Object)Instantiate(copy, copy.transform.position, copy.transform.rotation);
                clon.collider.isTrigger = false;
                if (clon.renderer) clon.renderer.enabled = false;
               
                
                Destroy(clon, 75);
            }
            
        }
        
        //regular death:
		foreach (Component ua in c) {
			if (!ua) continue;
			// The joint named wall_detector stays kinematic.
			if (ua.gameObject.name != "wall_detector")
			{
				ua.rigidbody.isKinematic = false;
				ua.rigidbody.detectCollisions = true;
			}
			if (ua.gameObject.name == "Bip01 Head") {
				// Force points from the attacker to this body with a random magnitude of 100 to
				// 1199, applied at the attacker's position.
				var force = gameObject.transform.position - attacker.transform.position;
				ua.gameObject.rigidbody.AddForceAtPosition(force.normalized * Random.Range(100,1200),attacker.transform.position);
			}
		}
        timer=Time.frameCount;
    }
    
    
    
    
    /// <summary>
    /// Frame on which On ran; 0 means no Blood is pending.
    /// </summary>
    public int timer;
    
   public void Update(){
    
    // Clearing timer first means Blood starts only once per On.
    if((timer!=0)&&(Time.frameCount-timer>150)){
        timer=0;
        StartCoroutine(Blood());
    }
   }
    
    

    public void Clean(){
        //by destroying all mentioned classes all references to ragdoll are removed
        foreach (Component ua in c) {
            if (!ua) continue;
            // Components are removed by type name, and wall_detector keeps its capsule.
            Destroy(ua.gameObject.GetComponent("CharacterJoint"));
            Destroy(ua.gameObject.GetComponent("Rigidbody"));
            Destroy(ua.gameObject.GetComponent("BoxCollider"));
            Destroy(ua.gameObject.GetComponent("SphereCollider"));
			if (ua.gameObject.name != "wall_detector") Destroy(ua.gameObject.GetComponent("CapsuleCollider"));
        }
    }
    
    
   
   public IEnumerator Blood(){
   foreach (Component ua in c) {
            if (!ua) continue;
            if ((ua.gameObject.name == "Bip01 Spine2")||(ua.gameObject.name == "Bip01 Spine3")) {
                GameObject blood_obj = Resources.Load("BloodProjector") as GameObject;
                // Decals are placed under the two spine bones, 0.2 units above this object's
                // height, tilted 90 degrees and spun by a random angle.
                GameObject blood = (GameObject)Instantiate(blood_obj, new Vector3(ua.transform.position.x, transform.position.y+0.2f, ua.transform.position.z), transform.rotation);
                blood.transform.Rotate(Vector3.left, -90);
                blood.transform.Rotate(Vector3.forward, Random.Range(0,360));
            }
        }
       
       
       yield return new WaitForSeconds(6);

       
       if(gameObject.name=="Hero") Application.LoadLevel(Application.loadedLevel);

       yield return new WaitForSeconds(60);
       Off();
       Clean();
    }

    public void Off(){
        foreach (Component ua in c){
			if (!ua) continue;
			if (ua.gameObject.name != "wall_detector")
			{
            	ua.rigidbody.isKinematic = true;
            	ua.rigidbody.detectCollisions = false;
			}
			// Off, also run from Start, destroys any joint more than 10 units above or below y =
			// 0; every loop over the joints passes over the destroyed ones.
			if (Mathf.Abs(ua.gameObject.transform.position.y) > 10) Destroy(ua.gameObject);
        }
    }
}
