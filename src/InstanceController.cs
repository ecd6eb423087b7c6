/*
 * Lays out the level once at start by placing random level prefabs in a row along x. It places one
 * prefab every distanceAtInstance units and stops after the first level6 piece.
 */
using UnityEngine;
using System;

public class InstanceController : MonoBehaviour {
	public GameObject level2;
	public GameObject level3;
	public GameObject level4;
	public GameObject level5;
	public GameObject level6;
	public float distanceAtInstance;
	private int i1;
	private int i2;
	private int i3;
	private int i4;
	public bool finalLevelPlaced;
	private int i;
	private GameObject instancer;
	private float randomLevelchooser;

	// Use this for initialization
	void Start () {
			// Each pass places one prefab at x = distanceAtInstance * j, so j = 3 with spacing 10
			// lands at x 30. The loop ends only when a roll above 0.8 places level6.
			for(int j = 1; finalLevelPlaced != true; j++) {
				randomLevelchooser = UnityEngine.Random.Range(0.0F,1.0F); //generate random value for determining next level type  
				// Each fifth of the 0–1 roll picks one prefab. For example, 0.5 falls in (0.4,
				// 0.6] and picks level4.
				if(randomLevelchooser < 0.2) { 
					instancer = level2; 
				}
				if(randomLevelchooser <= 0.4 && randomLevelchooser >0.2) {
					instancer = level3;
				}

				if(randomLevelchooser <= 0.6 && randomLevelchooser >0.4) {
					instancer = level4;
				}

				if(randomLevelchooser <= 0.8 && randomLevelchooser >0.6) {
					instancer = level5;
				}

				if(randomLevelchooser > 0.8) {
					instancer = level6;
					finalLevelPlaced = true;
				}

				Instantiate(instancer, new Vector3(distanceAtInstance * j, 1.98104F, -12.44912F), Quaternion.identity);

			}
		
	}

}
