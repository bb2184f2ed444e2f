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
        // Each logo is hidden until its turn; the first one starts the fade chain.
        this.renderer.enabled = false;
        if (isFirst)
            Show();
    }

    public void Show() { 
        this.renderer.enabled = true;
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
