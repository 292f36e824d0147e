/*
 * Holds the current game state in one static field that every script can read.
 */
using UnityEngine;

public class GameState : MonoBehaviour {
	
	public static eGameState state;

}
