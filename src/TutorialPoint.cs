/*
 * Pauses the game and moves the tutorial to its next step once the player's core reaches this
 * point.
 */
using UnityEngine;

public class TutorialPoint : MonoBehaviour {
    PlayCharacterFSM playChr;

    private void Start() {
        playChr = GlobalObjects.GameMain.playFSM;
    }

    private void Update() {
        if (TutorialTexts.Instance == null) return;
        if (playChr == null || playChr.chrCore == null) return;
        if (playChr.chrCore.transform.position.x >= transform.position.x) {
            GamePlay.StopScroll();
            GameApp.StopTime();
            TutorialTexts.Instance.GoNextStep();
            // Destroying the point makes the step advance only once.
            Destroy(gameObject);
        }
    }
}
