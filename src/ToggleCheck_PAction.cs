using UnityEngine;

public class ToggleCheck_PAction : MonoBehaviour {

	public int slot_num;

	public bool flag;

	public ToggleCheck_PAction other;

	UISprite sp;

	// Use this for initialization
	void Start () {
		sp = GetComponent<UISprite>();
	}
	
	// Update is called once per frame
	void Update () {
		// Each frame the paired toggle's flag is set to the opposite of this one.
		if(flag){
			sp.alpha = 1f;
			other.flag = false;
		}else{
			sp.alpha = 0f;
			other.flag = true;
		}

	}

	public void TryCheck(){
		flag = true;
		// Called directly so the change shows, and reaches other, without waiting a frame.
		Update();
	}

}
