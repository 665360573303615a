/*
 * Reports the lives left by reading the shared Config count directly.
 */
using UnityEngine;

public class EnergyManager : MonoBehaviour {

	public int getAmountOfLives () {
		return Config.numberOfLifeLeft;
	}
}
