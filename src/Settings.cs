/*
 * Holds global tuning values as static fields, read without an instance.
 */
using UnityEngine;

public class Settings : MonoBehaviour {

	public static float bloodLevel = 0.75f;
    public static float combatSpeed = 1.0f;
    public static bool FalloutMode;



}
