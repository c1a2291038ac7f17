/*
 * Fades wall objects out while they are inside this object's trigger and back in when they leave.
 * On entry, a Nopasaran or Invisible object with a renderer gets a transparent shader and its
 * alpha stepped down toward fadeAlpha, then it moves to layer 2. On exit, the alpha steps back up,
 * the stored shader is restored and the object returns to layer 0. Fade keeps one running
 * coroutine per wall in that wall's table.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class HideWall : MonoBehaviour {

/// <summary>
/// Keyed by instance id, holds each wall's first-seen shader so it can be put back when the wall
/// reappears, and the wall's fade that runs.
/// </summary>
private Hashtable   matlib ;
private  Shader shader_alpha ;
private  Shader shader_solid ;
private  float      fadeAlpha =  0.05f ;

public void Start () {
matlib = new Hashtable();

shader_alpha   =   Shader   . Find("Transparent/Diffuse with Shadow") ;
shader_solid   =   Shader   . Find( "Diffuse");


}

public void OnTriggerEnter (Collider hit) {
GameObject obj   =   hit.gameObject ;
if (obj.tag == "Nopasaran" || obj.tag == "Invisible")
  if (obj.renderer){
     int     key = obj.GetInstanceID() ;
     // The shader is stored only the first time, so re-entering mid-fade keeps the wall's solid
     // shader rather than the transparent one.
     if (!matlib.ContainsKey(key)) {
               Hashtable  master = new Hashtable() ;
               master["shader"]    =   obj.renderer.material.shader ;
               matlib.   Add (key , master) ;     
               }
   Fade(matlib[key] as Hashtable, DisAppear(obj));
   } 
}

public void OnTriggerExit (Collider hit) {
GameObject obj   =   hit.gameObject ;
if (obj.tag == "Nopasaran" || obj.tag == "Invisible" )
  if (obj.renderer) {
     int     key = obj.GetInstanceID() ;
     Hashtable     master      =      matlib[key] as Hashtable ;
     Fade(master, Appear(obj, master["shader"] as Shader ));
  	}
}

// A wall's fade still running is stopped first, so that only the last one sets its shader, alpha
// and layer.
public void Fade (Hashtable master, IEnumerator fade) {
if (master["fade"] != null) StopCoroutine(master["fade"] as IEnumerator) ;
master["fade"] = fade ;
StartCoroutine(fade) ;
}

public IEnumerator Appear (GameObject o, Shader s) {
// Starts from fadeAlpha, not the current alpha, so an interrupted fade-out restarts from the faded
// value. Steps of 0.05 per wait take about 19 steps to reach 1.
float color =     fadeAlpha;
while (color < 1) {   
   float alpha   =   color += 0.05f ;
Color c    =   o.renderer.material.color ;
                c.   a    =   alpha ;       
            o.renderer.   material.   color = c;
            
 yield return new WaitForSeconds(0.01f)  ;  
 }
 o.renderer.material.shader = s  ;
 o.   layer   =   0;
}

public IEnumerator DisAppear (GameObject o) {
  	
  	
o.renderer.material.shader = shader_alpha  ;
float color =  1 ;
while (color > fadeAlpha) {
   float alpha   =   color -= 0.05f ;
   Color c    =   o.renderer.material.color ;
                c.   a    =   alpha ;       
            o.renderer.   material.   color = c;
 yield return new WaitForSeconds(0.01f)  ;

}
 // The last step can land just below fadeAlpha, so the alpha is set to exactly fadeAlpha.
 float  endAlpha =   fadeAlpha ;
 Color endColor    =   o.renderer.material.color ;
                endColor.   a    =   endAlpha ;       
            o.renderer.   material.   color = endColor;
  o.   layer   =   2;     
  	   	
}
}
