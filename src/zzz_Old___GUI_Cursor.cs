/*
 * At Start, sets the inspector-assigned clip to the configured speed and starts it on the object's
 * Animation component; other methods are empty.
 */
using UnityEngine;
[System.Serializable]
public class zzz_Old___GUI_Cursor : MonoBehaviour {

public AnimationClip a_Idle ;
public float       a_IdleSpeed = 1  ;

public void Start (){
animation [a_Idle.name].speed     =     a_IdleSpeed ;
animation .   CrossFade ( a_Idle.name );
animation .   Play ( a_Idle.name);
}


public void Update (){
}

public void Main (){
}
}
