/*
 * Holding a press longer than 3 seconds before release adds 300 diamonds and refreshes the base
 * data.
 */
using UnityEngine;

public class TestAddDia : MonoBehaviour {

    float startTime;

    void OnPress(bool isPressed)
    {
        if(isPressed)
        {
            startTime = Time.time;
        }
        else
        {
            if( Time.time - startTime > 3 )
            {
                UserData.Instance.baseData.sumDiamondNum += 300;
                UserData.Instance.RefreshBase();
            }
        }
    }
}
