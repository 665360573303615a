/*
 * Lights one bar per remaining life. Enabling collects every child of the bar parent, switches
 * them all off, then turns on the first N; it redraws whenever a reward video event fires.
 */
using System.Collections.Generic;
using UnityEngine;

public class EnergyDisplay : MonoBehaviour {

	[SerializeField]
	List<GameObject> energyBars;
	public Transform energyBarParent;
	public EnergyManager eMgr;

	void manageEnergyDisplay(){
		int currentEnergyLeft = eMgr.getAmountOfLives ();
		Debug.LogWarning ("@TELSAREX:: remaining " + currentEnergyLeft);

		for(int i = 0 ; i < currentEnergyLeft ;i++){
			energyBars [i].SetActive (true);
		}
	}

	void OnEnable(){
		foreach (Transform child in energyBarParent)
		{
			energyBars.Add (child.gameObject);
			child.gameObject.SetActive (false);
		}
		manageEnergyDisplay ();
		EventManager.OnRewardVideo += manageEnergyDisplay;
	}

	void OnDisable(){
		// Emptied here because OnEnable appends the children again each time.
		energyBars.Clear ();
		EventManager.OnRewardVideo -= manageEnergyDisplay;
	}

}
