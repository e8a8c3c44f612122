    /*
     * Click handler opening the GreedyGame agent's engagement window for one unit.
     */
    using UnityEngine;


public class FloatCaller : MonoBehaviour
{

    public void OnClickFloat2()
    {
        GreedyGame.Runtime.GreedyGameAgent.Instance.showEngagementWindow("float-3252");
    }
}
