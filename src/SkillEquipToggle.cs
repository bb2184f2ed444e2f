using UnityEngine;

public class SkillEquipToggle : MonoBehaviour 
{
	[SerializeField]
	public int equip_slot;

	tk2dSpriteAnimator ani;

	bool equiped;

	// Use this for initialization
	void Start () 
	{
		ani = GetComponentInChildren<tk2dSpriteAnimator>();
	}
	
	// Update is called once per frame
	void Update () 
	{
	}

	public void ToogleEquip()
	{
		// Shows and plays the animation when equiped is true and hides it otherwise. The value of
		// equiped is never changed here.
		if(equiped)
		{
			ani.renderer.enabled = true;
			ani.Play();
		}
		else
		{
			ani.Stop();
			ani.renderer.enabled = false;
		}
	}
}
