/*
 * Freezes the character with a kinematic rigidbody, a disabled movement motor and a paused pooled
 * ice model, skipping the base effect. On end it plays the ice animation, restores movement only
 * if the character is alive, and despawns the model a second later through the character's
 * coroutine.
 */
using System.Collections;
using VelteLix;

public class FrozenBuff : BuffBase {
	
	private UnityEngine.GameObject iceModel;
	
	public FrozenBuff(CharacterStatus charState)
		:base(PlayerBuff.Frozen, charState)
	{
		auto = true;
	}
	
	public override void OnBuffBegin()
	{
		charState.rigidbody.isKinematic = true;
		charState.GetComponent<PlayerMovementMoter>().IsActive = false;
		iceModel = GamePool.spawn("Buff/ICE3B_B", charState.transform.position, charState.transform.rotation, true);
		iceModel.animation.Stop();
	}
	
	public override void OnBuffEnd()
	{
		iceModel.animation.Play();
		if(charState.alive)
		{
			charState.rigidbody.isKinematic = false;
			charState.GetComponent<PlayerMovementMoter>().IsActive = true;
		}
		charState.StartCoroutine(DestroyBuffEffect(iceModel));
	}
	
	IEnumerator DestroyBuffEffect(UnityEngine.GameObject buff)
	{
		yield return new UnityEngine.WaitForSeconds(1);
		GamePool.despawn(buff);
	}
}
