/*
 * Base player controller that caches the character's components and turns joystick input into
 * movement and facing on PlayerMovementMoter and flags on PlayerAnimation. It also declares
 * virtual game-event hooks with empty bodies for subclasses. SyncMoveDir sets the move direction.
 * SyncShootDir sets the aim flag and walk speed, then BodyRotation chooses FaceDir, the shoot
 * target point and the upper-body look-at point. InitPlayerComponentsSetting turns the character's
 * components, visuals and health back on and reinitializes its weapon.
 */
using UnityEngine;
using VelteLix;

public class PlayerControllerImp : MonoBehaviour
{
	protected PlayerMovementMoter playerMoter;
	protected CharacterStatus charState;
	protected PlayerBuffManager buffManager;
	protected SpecialSkillsController skillController;
	protected PlayerAnimation animController;
	protected PlayerBattleStatistics playerStatistics;
	private Vector2 _oldShootDir = Vector2.zero;

	protected virtual void Awake()
	{
		animController = GetComponent<PlayerAnimation>();
		playerMoter = GetComponent<PlayerMovementMoter>();
		skillController = GetComponent<SpecialSkillsController>();
		charState = GetComponent<CharacterStatus>();
		buffManager = GetComponent<PlayerBuffManager>();
		// Statistics are added rather than looked up, so each Awake attaches a new
		// PlayerBattleStatistics.
		playerStatistics = gameObject.AddComponent<PlayerBattleStatistics>();
		if (playerMoter != null)
		{
			// Hands the animation component to the moter; skipped when no moter is attached.
			playerMoter.animController = animController;
		}
	}
	
	// Physical mechanism of Player
	public virtual void InitPlayer(GamingCharData charData, bool isMain = true, bool isTryOn = false)
	{

	}

	// Reset player controller
	public virtual void ResetPlayer()
	{

	}

	// Character component init setting
	protected void InitPlayerComponentsSetting()
	{
		// Turns back on the collider, the core components, the light and shadow children, the
		// skinned renderers and the object itself.
		collider.enabled = true;
		GetComponent<PlayerAnimation>().enabled = true;
		GetComponent<PlayerMovementMoter>().enabled = true;
		GetComponent<SpecialSkillsController>().enabled = true;
		GetComponent<PlayerBuffManager>().enabled = true;
		
		Transform light = transform.FindChild("light");
		if (light != null)
		{
			light.gameObject.SetActive(true);
		}
		Transform shadow = transform.FindChild("shadows");
		if (shadow != null)
		{
			shadow.gameObject.SetActive(true);
		}
		animation.Play();

		// After resurrection
		SkinnedMeshRenderer[] skinRenderers = GetComponentsInChildren<SkinnedMeshRenderer>();
		foreach (SkinnedMeshRenderer ren in skinRenderers)
		{
			ren.enabled = true;
		}

		this.gameObject.SetActive(true);

		// Control movement
		GetComponent<PlayerMovementMoter>().IsActive = true;

		// Load property and weapon
		CharacterStatus charState = GetComponent<CharacterStatus>();
		charState.alive = true;
		// Health restarts at full, and the weapon is rebuilt from the character's gun ID and
		// grade.
		charState.CurrentHp = charState.MaxHp;
		WeaponData wkMF = StaticGameData.GetWeaponData(charState.gamingCharData.gunID);
		Debug.Log("modelName:" +wkMF.modelName + " gunID:" + charState.gamingCharData.gunID);
		GetComponent<Weapon>().InitWeapon(wkMF, GetComponent<CharacterStatus>(), charState.gamingCharData.gunGrade);
	}

	// Sync move dir
	public virtual void SyncMoveDir(Vector2 dir)
	{
		// A zero vector clears the move stick flag; the 2D input maps onto XZ with no vertical
		// part.
		if (dir == Vector2.zero)
		{
			animController.leftJoystickActive = false;
		}
		else
		{
			animController.leftJoystickActive = true;
		}
		playerMoter.MoveDir = new Vector3(dir.x, 0, dir.y);
	}

	// Sync shoot dir
	public virtual void SyncShootDir(Vector2 dir, Transform lookAtTransform)
	{
		// Repeated input equal to the last direction skips the joystick state update, so walk speed
		// is only recomputed on change. Facing and aim are still refreshed every call.
		if(MathUtil.comparePosition(_oldShootDir,dir)){
			BodyRotation(dir, lookAtTransform);
			return;
		}
		_oldShootDir.x=dir.x;
		_oldShootDir.y=dir.y;
		if (dir == Vector2.zero)
		{
			animController.rightJoystickActive = false;
			//change the move speed
			playerMoter.WalkSpeed = charState.MSpeed;
		}
		else if (dir != Vector2.zero)
		{
			// Aiming slows walking to 70% of MSpeed. Example: MSpeed 5 gives 3.5 while aiming, and
			// releasing the stick restores 5.
			animController.rightJoystickActive = true;
			//change the move speed
			playerMoter.WalkSpeed = charState.MSpeed*0.7f;
		}

		BodyRotation(dir, lookAtTransform);
	}


	void BodyRotation(Vector2 dir, Transform lookAtTransform)
	{
		/* get the body facing direction (camera direction(and soft change the camera direction)) */
		/* use Inverse Kinematic to rotate the body */
		if (dir == Vector2.zero || 
		    playerMoter.ikTarget == null || 
		    playerMoter.ikTarget.close)
		{
			// With no aim, no IK target or a closed one, the body simply faces the aim direction.
			// The shoot target is the look-at object's mid-height: half its scaled capsule height
			// (height 2 at scale 1 adds 1), or 0.6 without a capsule. With no object the target is
			// Vector3.zero.
			Vector3 tmpVec = new Vector3(dir.x, 0, dir.y);
			playerMoter.FaceDir = tmpVec;
			if (lookAtTransform != null)
			{
				CapsuleCollider lookAtTarget = lookAtTransform.GetComponent<CapsuleCollider>();
				Vector3 lookAtPosition = lookAtTransform.position;
				if (lookAtTarget != null)
				{
					lookAtPosition.y += lookAtTarget.height * lookAtTransform.localScale.y * 0.5f;
				}
				else
				{
					lookAtPosition.y += 0.6f;
				}
				playerMoter.shootTargetPosition = lookAtPosition;
			}
			else
			{
				playerMoter.shootTargetPosition = Vector3.zero;
			}
			return;
		}
		if (lookAtTransform != null)
		{
			// Seeing a target resets the no-target timer.
			_lastNoTargetTime = 0;
			CapsuleCollider lookAtTarget = lookAtTransform.GetComponent<CapsuleCollider>();
			Vector3 lookAtPosition = lookAtTransform.position;
			if (lookAtTarget != null)
			{
				lookAtPosition.y += lookAtTarget.height * lookAtTransform.localScale.y * 0.5f;
			}
			else
			{
				lookAtPosition.y += 0.6f;
			}

			float angle = CommonFunction.AngleAroundYAxis(transform.forward, lookAtTransform.position - transform.position);
			// Within 30 degrees of forward the body keeps its facing and only the upper body aims.
			// Beyond that, the body turns toward the target along a level line.
			if (Mathf.Abs(angle) > 30)
			{
				//limit for run when shoot
				Vector3 pos = transform.position;
				pos.y = lookAtTransform.position.y;
				playerMoter.FaceDir = (lookAtTransform.position - pos);
			}
			else
			{
				playerMoter.FaceDir = transform.forward;
			}
			playerMoter.upBodyLookAt = lookAtPosition;
		}
		else
		{
			// With _onlyIK set, only FaceDir follows the aim. Otherwise the body turns toward the
			// move direction and looks 2 units ahead at about body mid-height.
			if (!_onlyIK)
			{
				/* old way rotat to forward when no target */
				Vector3 targetFace = playerMoter.MoveDir;

				if (!MathUtil.comparePosition(targetFace, Vector3.zero) && Time.time - _lastNoTargetTime > 1)
				{
					targetFace.y = 0;
					playerMoter.FaceDir = targetFace;
				}
				else
				{
					playerMoter.FaceDir = new Vector3(dir.x, 0, dir.y);
					targetFace = transform.forward;
				}
				targetFace.y = 0;

				Vector3 lookAt = CommonFunction.GetDirPosition(transform.position, targetFace, 2.0f);
				CapsuleCollider collider = transform.GetComponent<CapsuleCollider>();
				if (collider != null)
				{
					lookAt.y += collider.height * transform.localScale.y * 0.5f;
				}
				else
				{
					lookAt.y += 0.7f;
				}
				playerMoter.upBodyLookAt = lookAt;

				if (_lastNoTargetTime == 0)
				{
					_lastNoTargetTime = Time.time;
				}
			}
			else
			{
				playerMoter.FaceDir = new Vector3(dir.x, 0, dir.y);
			}
		}
	}
	
	float _lastNoTargetTime;
	bool _onlyIK = true;
	// Is shooting
	public virtual bool isShooting()
	{
		return animController.rightJoystickActive;
	}

	// Check movement
	public virtual bool isMoving()
	{
		// Counts as moving only with a move direction beyond the 0.01 tolerance and a positive
		// walk speed.
		if (!MathUtil.comparePosition(playerMoter.MoveDir, Vector3.zero, 0.01f) && playerMoter.WalkSpeed > 0)
		{
			return true;
		}
		return false;
	}

	// Check running
	public virtual bool isShootMoving()
	{
		// Requires both sticks held, in addition to the isMoving conditions.
		if (animController.rightJoystickActive && animController.leftJoystickActive && 
		    !MathUtil.comparePosition(playerMoter.MoveDir, Vector3.zero, 0.01f) && 
		    playerMoter.WalkSpeed > 0)
		{
			return true;
		}
		return false;
	}

	// Get
	public virtual Vector2 shootDir
	{
		get
		{
			// The aim is read back from FaceDir, so it reflects the facing BodyRotation chose
			// rather than the raw input.
			return new Vector2(playerMoter.FaceDir.x, playerMoter.FaceDir.z);
		}
	}
	
	// Use item
	public virtual void OnUseItem(int itemID)
	{
	}
	
	// Use skill		
	public virtual void OnUseSkill(int skillID, int skillLevel)
	{
	}
	
	// Unlock skill
	public virtual void OnUnlockSkill()
	{
	}
	
	// Get golds
	public virtual void OnGetGold(int gold)
	{
	}
	
	// Get buff
	public virtual void OnGetBuff(PlayerBuff buffID, float duration, float buffValue)
	{
	}

	// Get heal
	public virtual void OnGetHeal(int healHp)
	{
	}

	// Get damage
	public virtual void OnGetHurt(float damage, int effect, GameObject applier)
	{
	}

	// Breath status
	public virtual void OnProcessDying()
	{
	}
	
	// Die
	public virtual void OnDeath()
	{
	}
	
	// Revive
	public virtual void OnResurrection()
	{
	}
	
	// Cauculate death status
	public virtual void OnFinishResurrection()
	{
	}
	
	// Kill a zombie
	public virtual void OnKillZombie(int exp)
	{
	}
	
	// Upgrade
	public virtual void OnPlayerLevelUp(int level)
	{
	}

	public virtual void DebugActualDamage(float dmg)
	{
	}
}
