/*
 * Picks the emit and kill delays from the object's name, lets the emitter run, then stops it and
 * schedules the object's destruction.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class stopParticle : MonoBehaviour
{
	public float emitTime;
	public float killTime;
	public virtual IEnumerator Start ()
	{
		string s = gameObject.name;
		// The name must match exactly, including Unity's (Clone) suffix. Any other name gets 0.25
		// s and 1 s, and inspector values are always overwritten.
		if(s == "smoke_pistol(Clone)")
		{
			emitTime = 0.8f;
			killTime = 2.5f;
		}
		else if(s == "smokeSaw(Clone)")
		{
			emitTime = 1.0f;
			killTime = 2.5f;
		}
		else
		{
			emitTime = 0.25f;
			killTime = 1.0f;
		}
		

		yield return new WaitForSeconds (emitTime);
		ParticleEmitter pEmitter = GetComponent("ParticleEmitter") as ParticleEmitter ;
		pEmitter.emit = false;
		// Lifetime is emitTime + killTime, e.g. 0.8 + 2.5 = 3.3 s for smoke_pistol.
		Destroy(gameObject,killTime);
	}
}
