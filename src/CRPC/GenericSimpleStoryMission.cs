/*
 * Mission with no setup that finishes on its first working tick.
 */
using UnityEngine;

namespace CRPC {
public class GenericSimpleStoryMission : GenericMission {

    protected override void LoadGenericSpecifics () {
		
    }

	protected override void DoWorkingThings ()	{
		Finish();
	}

}

}
