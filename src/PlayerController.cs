using UnityEngine;

/// <summary>
/// What drives a hero: input, pickups, damage and game events call these, and the subclass hands
/// them on to the PlayerControllerImp set by SetUse (local or remote logic).
/// </summary>
public abstract class PlayerController : MonoBehaviour
{
	/// <summary>
	/// The hero the player controls; story teammates and copies set it to false.
	/// </summary>
	public bool isMain = true;

	/// <summary>
	/// Direction the player pushes the aim toward; auto aim prefers targets that way.
	/// </summary>
	protected Vector2 faceDirPriority = Vector2.zero;

	private PlayerControllerImp _controller;
	private PlayerMovementMoter _movementMoter;
	private CharacterStatus _charState;

	public PlayerControllerImp Controller
	{
		get { return _controller; }
	}

	public PlayerMovementMoter movementMoter
	{
		get {
			if (_movementMoter == null)
			{
				_movementMoter = GetComponent<PlayerMovementMoter>();
			}
			return _movementMoter;
		}
	}

	public CharacterStatus CharState
	{
		get {
			if (_charState == null)
			{
				_charState = GetComponent<CharacterStatus>();
			}
			return _charState;
		}
	}

	public void SetUse(PlayerControllerImp controller)
	{
		_controller = controller;
	}

	public abstract void SetMoveDir(Vector2 dir);

	public abstract void SetFaceDirPriority(Vector2 dir);

	public abstract void SetFaceDir(Vector2 dir);

	public abstract void TryUseSkill(int skillID);

	public abstract void TryUseItem(int itemID);

	public abstract void OnTryResurrection();

	public abstract void ApplyDamage(BuffDmgInfo atkInfo);

	public abstract void ApplyDamage(BulletInfo bullet);

	public abstract void OnStartDying();

	public abstract void OnDeath();

	public abstract void OnKilledEnemy(int exp);

	public abstract void OnLevelUp(int lv);

	public abstract void OnTryAddBuff(PlayerBuff buffID, float duration, float buffValue);

	public abstract void OnTryCollectGold(int gold);

	public abstract void OnTryHpRecovery(int recoverHp);
}
