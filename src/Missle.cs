/*
 * Flies straight along its forward axis at speed and explodes on entering a trigger with anything
 * not tagged Player whose layer is not in ignoreLayers. The pooled explosion gets an ExplosionDmg,
 * added if missing, carrying this missile's damage layers and info; then the main camera shakes
 * and the missile despawns.
 */
using VelteLix;

public class Missle : UnityEngine.MonoBehaviour 
{
	public float speed;
	public UnityEngine.ParticleEmitter smoke;
	public UnityEngine.GameObject explosionPrefab;
	public UnityEngine.LayerMask ignoreLayers;
	[UnityEngine.HideInInspector]
	public UnityEngine.LayerMask dmgLayers;
	[UnityEngine.HideInInspector]
	public BuffDmgInfo info;
	
	private void Update () 
	{
		transform.position += transform.forward * UnityEngine.Time.deltaTime * speed;
	}
	
	private void Bomb()
	{
		UnityEngine.GameObject go = GamePool.spawn(explosionPrefab, transform.position, UnityEngine.Quaternion.identity, true);
		if(go == null)
		{
			return;
		}
		
		ExplosionDmg exp = go.GetComponent<ExplosionDmg>();
		if(exp == null)
		{
			exp = go.AddComponent<ExplosionDmg>();
		}
		exp.dmgObjectLayer = this.dmgLayers;
		
		exp.dmgInfo = info;
		
		UnityEngine.Camera.mainCamera.GetComponent<CameraShakeZombie>().ShakeForSeconds(0.5f);
		GamePool.despawn(this.gameObject);
	}
	
	private void OnTriggerEnter(UnityEngine.Collider other)
	{
		if(other.gameObject.tag == "Player")
		{
			return;
		}
		// Layer 8 becomes 1 << 8 = 256; a zero AND with the mask means the layer is not ignored.
		int otherLayerBit = 1 << other.gameObject.layer; 
		if((otherLayerBit & this.ignoreLayers.value) == 0)
		{
			Bomb();	
		}
	}
}
