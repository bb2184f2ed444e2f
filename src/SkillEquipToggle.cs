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
		// Flips equiped, then shows and plays the animation when it is true and hides it otherwise.
		equiped = !equiped;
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
