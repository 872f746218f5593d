/*
 * Explosive damageable item. When destroyed it shakes the camera, reports the destruction to the
 * task module and spawns an explosion above itself that carries a hit-back damage buff. It then
 * hides its renderers and collider.
 */
using VelteLix;
using UnityEngine;
using System.Collections;

public class GasTankItem : DamagableItem
{
    public float explosionHeight;
	public GameObject explosionPrefab;
	public LayerMask dmgLayers;


	private void OnItemDestroyed(GameObject applier)
	{
		GameUtil.damagableItemDestoryShakeCamera();
		
		if(destroySound)
			StartCoroutine(WaitForSoundEnd());

        TaskModule.Instance.OnDestroyObj(objId);

		GameObject go = GamePool.spawn(explosionPrefab, true);
		go.transform.position = transform.position + new Vector3(0, explosionHeight, 0);
		ExplosionDmg ed = go.GetComponent<ExplosionDmg>();
		// An ExplosionDmg is added when the pooled prefab lacks one, so the layer mask and damage
		// below always have a target.
		if(ed==null)
			ed = go.AddComponent<ExplosionDmg>();

        ed.dmgObjectLayer = dmgLayers;
        // The damage is derived from the item's dmg and the level of the current map and mode,
        // with the applier passed on as the source.
        ed.dmgInfo = new BuffDmgInfo(CsConst.CalculateZombieHealth(dmg, StaticGameData.GetMapLevel(playerInfo.currentMapID, playerInfo.currentGameMode), 0.8f)	// 满血80%
            , BuffTypes.HIT_BACK, applier, DamageType.SceneObj, 0f);

		// 隐藏物体
		disableAllRender();
		// The tank is hidden rather than despawned here, so WaitForSoundEnd can still play the
		// sound from this object.
		collider.enabled = false;		
	}

    IEnumerator WaitForSoundEnd()
	{
		GetComponent<SoundFXController>().PlayOneShot(destroySound, 0, false);
		yield return new WaitForSeconds(destroySound.length);

		// The despawn waits for the destroy sound's full length.
		GamePool.despawn(gameObject);
	}
}
