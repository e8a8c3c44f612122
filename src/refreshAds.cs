/*
 * Asks the GreedyGame agent to refresh every 75 seconds, after a first 75-second delay.
 */
using UnityEngine;
using GreedyGame.Runtime;

public class refreshAds : MonoBehaviour
{
	void Start () {

		InvokeRepeating("refreshGG", 75.0f, 75.0f);
	
	}

	void refreshGG () {

		GreedyGameAgent.Instance.startEventRefresh();

	}
}
