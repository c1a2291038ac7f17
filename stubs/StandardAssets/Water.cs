// Stand-in for the Water script of Unity's Standard Assets: LightSettings names it, nothing calls it.
using UnityEngine;

public class Water : MonoBehaviour {
}
