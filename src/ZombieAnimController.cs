/*
 * Drives a legacy Animation component for a zombie. Start resets every clip to weight 0 and
 * disabled, with birth on layer 2 and dead on layer 1 above the movement clips on layer 0.
 * Pressing B while not alive plays idle underneath a full-weight birth clip, and Update then fades
 * birth out near its end so idle shows through.
 */
using UnityEngine;
public class ZombieAnimController : MonoBehaviour {
	public AnimationClip idle;
	public AnimationClip birth;
	public AnimationClip dead;
	public AnimationClip run;
	public AnimationClip walk;
	public AnimationClip attack;
	
	private bool alive = false;
	private bool birthing = false;
	void Start () {
		animation.Stop();
		animation[idle.name].weight = 0f;
		animation[idle.name].enabled = false;
		animation[idle.name].layer = 0;
	
		animation[run.name].weight = 0f;
		animation[run.name].enabled = false;
		animation[run.name].layer = 0;
		
		animation[walk.name].weight = 0f;
		animation[walk.name].enabled = false;
		animation[walk.name].layer = 0;
		
		animation[attack.name].weight = 0f;
		animation[attack.name].enabled = false;
		animation[attack.name].layer = 0;
		
		animation[birth.name].weight = 0f;
		animation[birth.name].enabled = false;
		animation[birth.name].layer = 2;
		
		animation[dead.name].weight = 0f;
		animation[dead.name].enabled = false;
		animation[dead.name].layer = 1;
	}
	
	void Update()
	{
		if(!alive && Input.GetKeyUp(KeyCode.B))
		{
			OnBirth();
		}
		if(birthing){
			// The fade starts 0.4 s before the clip ends to match EndBirth's 0.4 s blend. For
			// example, a 2.0 s clip begins fading at 1.6 s and reaches weight 0 at 2.0 s.
			if(animation[birth.name].time > birth.length-0.4f)
			{
				EndBirth();
			}
		}
	}
	
	public void OnBirth()
	{
		birthing = true;
		animation.Play(idle.name);
		animation[birth.name].weight = 1.0f;
		animation[birth.name].enabled = true;
	}
	
	void EndBirth()
	{
		animation.Blend(birth.name, 0f, 0.4f);
		birthing = false;
		alive = true;
	}
	
	public void OnDead()
	{
		
	}
	
	public void Walk()
	{
		
	}
	
	public void Run()
	{
		
	}
	
	public void Idle()
	{
		animation.CrossFade(idle.name, 0.3f, PlayMode.StopSameLayer);
	}
	
	public void OnAttack()
	{
		
	}
	
}
