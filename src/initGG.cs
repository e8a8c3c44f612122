/*
 * On Android only, builds a GreedyGame ad config from the unit list and initializes the shared
 * agent during Awake.
 */
using UnityEngine;
using System.Collections.Generic;

using GreedyGame.Runtime;

public class initGG : MonoBehaviour {

	public List<string> unitList = new List<string> { "unit-3905", "float-3251", "float-3252" };

	void Awake () {

		// Keeps the object alive across scene loads.
		DontDestroyOnLoad(gameObject);
		if (Application.platform == RuntimePlatform.Android)
		{
			GGAdConfig config = new GGAdConfig();

			config.addUnitList(unitList);
			config.enableAdmobMediation(true);
			config.setListener(new GreedyAgentListener());
			GreedyGameAgent.Instance.init (config);
		}
		
	}

}
