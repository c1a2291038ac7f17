/*
 * Holds a creature's clan number, five stats that default to 5, and its level.
 */
using UnityEngine;

[System.Serializable]
public class Clan : MonoBehaviour {
	
	public 	int clan 		= 1;
	
	public 	int ST			= 5;
	public 	int HT			= 5;
	public 	int AG			= 5;
	public 	int PE			= 5;
	public 	int EX			= 5;
	
	public 	int lvl;
	
}
