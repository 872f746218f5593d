using UnityEngine;
using VelteLix;

/// <summary>
/// Twin-stick touch input for the hero. A finger on the left half of the screen works the move
/// stick (pushed from its fixed centre toward the finger), one on the right half the fire stick:
/// holding it fires, and its direction is the aim the player prefers. Stick directions are turned
/// by the battle camera's yaw, so pushing up moves away from the camera.
/// </summary>
public class PadInput : MonoBehaviour
{
	public UISprite leftJoystick;
	public UISprite rightJoystick;
	public UISprite fireDirPriorityStick;
	public GameObject moveContainer;
	public GameObject fireContainer;
	public GameObject leftJoystickBg;

	/// <summary>
	/// Screen pixels from the touch-down point to full stick deflection.
	/// </summary>
	public float stickRadius = 80f;
	/// <summary>
	/// UI units the stick sprite moves at full deflection.
	/// </summary>
	public float spriteRadius = 40f;

	public bool enableRightStick = true;

	private PlayerController _playerController;
	private bool _showUI = true;

	private bool _moveTouching;
	private Vector2 _moveStart;
	private Vector2 _moveDir;
	private bool _fireTouching;
	private Vector2 _fireStart;
	private Vector2 _fireDir;

	public PlayerController PlayerController
	{
		get {
			if (_playerController == null)
			{
				_playerController = GetComponent<PlayerController>();
			}
			return _playerController;
		}
		set { _playerController = value; }
	}

	/// <summary>
	/// Shows or hides the sticks and their containers.
	/// </summary>
	public bool ShowUI
	{
		get { return _showUI; }
		set {
			_showUI = value;
			SetActive(moveContainer, value);
			SetActive(fireContainer, value && enableRightStick);
			SetActive(leftJoystickBg, value);
		}
	}

	void OnDisable()
	{
		ReleaseMove();
		ReleaseFire();
	}

	void Update()
	{
		if (PlayerController == null)
		{
			return;
		}
		bool moveSeen = false;
		bool fireSeen = false;
		for (int i = 0; i < Input.touchCount; i++)
		{
			Touch touch = Input.GetTouch(i);
			Vector2 pos = touch.position;
			bool left = pos.x < Screen.width * 0.5f;
			bool ended = touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled;
			if (left)
			{
				if (ended)
				{
					continue;
				}
				moveSeen = true;
				if (!_moveTouching || touch.phase == TouchPhase.Began)
				{
					_moveTouching = true;
					_moveStart = MoveStickCentre();
					CompleteGuide(GuideIdentifier.BattlePlayOperation);
				}
				_moveDir = StickDir(_moveStart, pos);
				SetStickSprite(leftJoystick, _moveDir);
				PlayerController.SetMoveDir(ToWorld(_moveDir));
			}
			else if (enableRightStick)
			{
				if (ended)
				{
					continue;
				}
				fireSeen = true;
				if (!_fireTouching || touch.phase == TouchPhase.Began)
				{
					_fireTouching = true;
					_fireStart = pos;
					if (GameData.battleSceneManager != null)
					{
						GameData.battleSceneManager.OnFirePress();
					}
					CompleteGuide(GuideIdentifier.BattlePlayOperationFire);
				}
				_fireDir = StickDir(_fireStart, pos);
				SetStickSprite(rightJoystick, _fireDir);
				SetStickSprite(fireDirPriorityStick, _fireDir);
				if (_fireDir != Vector2.zero)
				{
					PlayerController.SetFaceDirPriority(ToWorld(_fireDir));
				}
			}
		}
		if (!moveSeen)
		{
			ReleaseMove();
		}
		if (!fireSeen)
		{
			ReleaseFire();
		}
	}

	/// <summary>
	/// After the hero model is swapped for another gun, the new model's pad takes over the sticks
	/// and the state of the fingers from the old one.
	/// </summary>
	public void changeGunRefresh(GameObject role, PadInput oldInput)
	{
		leftJoystick = oldInput.leftJoystick;
		rightJoystick = oldInput.rightJoystick;
		fireDirPriorityStick = oldInput.fireDirPriorityStick;
		moveContainer = oldInput.moveContainer;
		fireContainer = oldInput.fireContainer;
		leftJoystickBg = oldInput.leftJoystickBg;
		PlayerController = role.GetComponent<PlayerController>();

		_moveTouching = oldInput._moveTouching;
		_moveStart = oldInput._moveStart;
		_moveDir = oldInput._moveDir;
		_fireTouching = oldInput._fireTouching;
		_fireStart = oldInput._fireStart;
		_fireDir = oldInput._fireDir;
		if (_moveTouching && PlayerController != null)
		{
			PlayerController.SetMoveDir(ToWorld(_moveDir));
		}
		// The old pad must not release the fingers it handed over.
		oldInput._moveTouching = false;
		oldInput._fireTouching = false;
	}

	private void ReleaseMove()
	{
		if (!_moveTouching)
		{
			return;
		}
		_moveTouching = false;
		_moveDir = Vector2.zero;
		SetStickSprite(leftJoystick, Vector2.zero);
		if (PlayerController != null)
		{
			PlayerController.SetMoveDir(Vector2.zero);
		}
	}

	private void ReleaseFire()
	{
		if (!_fireTouching)
		{
			return;
		}
		_fireTouching = false;
		_fireDir = Vector2.zero;
		SetStickSprite(rightJoystick, Vector2.zero);
		SetStickSprite(fireDirPriorityStick, Vector2.zero);
		if (PlayerController != null)
		{
			PlayerController.SetFaceDirPriority(Vector2.zero);
		}
		if (GameData.battleSceneManager != null)
		{
			GameData.battleSceneManager.OnFireRelease();
		}
	}

	/// <summary>
	/// The move stick stays where the battle UI anchors it (the move control's place, one UI unit a
	/// pixel from the screen centre), so a finger held still off it keeps the hero walking.
	/// </summary>
	private Vector2 MoveStickCentre()
	{
		Vector3 offset = moveContainer != null ? moveContainer.transform.localPosition : Vector3.zero;
		return new Vector2(Screen.width * 0.5f + offset.x, Screen.height * 0.5f + offset.y);
	}

	/// <summary>
	/// Deflection from the stick's centre (the touch-down point for the fire stick), at most 1
	/// long; a few pixels count as none.
	/// </summary>
	private Vector2 StickDir(Vector2 start, Vector2 pos)
	{
		Vector2 offset = pos - start;
		if (offset.magnitude < stickRadius * 0.1f)
		{
			return Vector2.zero;
		}
		Vector2 dir = offset / stickRadius;
		if (dir.magnitude > 1f)
		{
			dir.Normalize();
		}
		return dir;
	}

	/// <summary>
	/// Turns a stick direction by the battle camera's yaw into a ground direction (x, z).
	/// </summary>
	private Vector2 ToWorld(Vector2 dir)
	{
		if (dir == Vector2.zero)
		{
			return dir;
		}
		float yaw = 0;
		if (GameData.cameraTarget != null)
		{
			yaw = GameData.cameraTarget.transform.eulerAngles.y;
		}
		Vector3 world = Quaternion.Euler(0, yaw, 0) * new Vector3(dir.x, 0, dir.y);
		return new Vector2(world.x, world.z);
	}

	/// <summary>
	/// The stick tutorials of the first battle end when the player first puts a finger on the
	/// stick they teach.
	/// </summary>
	private void CompleteGuide(GuideIdentifier id)
	{
		GuideProcessBase guide = GuideManager.Instance.GetGuide(id);
		if (guide != null)
		{
			guide.OnOperationComplete();
		}
	}

	private void SetStickSprite(UISprite stick, Vector2 dir)
	{
		if (stick == null)
		{
			return;
		}
		stick.transform.localPosition = new Vector3(dir.x * spriteRadius, dir.y * spriteRadius, 0);
	}

	private void SetActive(GameObject go, bool active)
	{
		if (go != null)
		{
			go.SetActive(active);
		}
	}
}
