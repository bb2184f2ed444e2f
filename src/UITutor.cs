/*
 * Starts the tutorial at the saved step while UI tutorial progress is below 1.
 */
using UnityEngine;

public class UITutor : MonoBehaviour {

	void Start()
    {
        if (UserData.Instance.baseData.uiTutorialProgress < 1)
        {
            TutorialUI.Show(TutorialUI.tStep);
        }
    }
}
