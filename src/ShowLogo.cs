using UnityEngine;

public class ShowLogo : MonoBehaviour {

    [SerializeField]
    TweenColor tc;
    
    [SerializeField]
    ShowLogo next;

    [SerializeField]
    bool isFirst;

	// Use this for initialization
	void Awake () {
        // Every instance's Awake calls ShowShin. The load flag in LoadNext keeps the scene change
        // to a single run.
        this.renderer.enabled = false;
        NGUITools.FindInParents<TitleBGScript>(this.gameObject).ShowShin();
    }

    public void Show() { 
        tc.Play(true);
        // When the fade ends, the next logo in the chain is activated. The last logo calls
        // ShowShin instead.
        tc.onFinished = delegate(UITweener ui) {

            this.renderer.enabled = false;

            if (next != null)
            {
                next.gameObject.SetActive(true);
                next.Show();
            }
            else 
            {
                NGUITools.FindInParents<TitleBGScript>(this.gameObject).ShowShin();
            }
        };
    }

}
