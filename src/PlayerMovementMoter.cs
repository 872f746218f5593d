/*
 * Drives a player's rigidbody movement and facing from direction inputs. MoveDir and FaceDir are
 * set from outside and filtered: unchanged values are ignored, values are zeroed while a scene
 * talk blocks movement, and non-zero values are refused at zero HP. Update picks a facing
 * direction from the shoot target, FaceDir or MoveDir and eases the rotation toward it.
 * FixedUpdate turns MoveDir times WalkSpeed into an acceleration force, unless IsActive is false
 * or stopMove is set. Setting WalkSpeed also rescales the walk and run clips.
 */
using UnityEngine;

using VelteLix;

[RequireComponent (typeof(Rigidbody))]
public class PlayerMovementMoter : MonoBehaviour {
    public AnimationClip walkAnim;
    public float walkAnimAdaptSpeed;
    public AnimationClip runAnim;
    public float runAnimAdaptSpeed;

    public PlayerAnimation animController;
	public	float		minTurnAngle = 180;
	/// <summary>
	/// Rate factor for the rotation lerp in Update; each frame blends by deltaTime times this
	/// value.
	/// </summary>
	private	float		_turnDamp = 20;

    public float flyHeight;		// 継から空中までの高さ
	private	float		_moveDamp = 50;
    float _walkSpeed = 4;
    Vector3 _moveDir = Vector3.zero;
    Vector3 _faceDir = Vector3.zero;
    Vector3 lastFaceDir = Vector3.zero;

    /// <summary>
    /// Skills and dying clear this to stop FixedUpdate from moving the body. Facing updates in
    /// Update still run.
    /// </summary>
    bool isActive = true;

	[HideInInspector]
	public	bool		bLocal;		// trueの時、ローカルプレイヤー、falseの時はリモートプレイヤー

	Vector3		_upBodyLookAt = Vector3.zero;
    public Vector3 upBodyLookAt {
        get { return _upBodyLookAt; }
        set {
            _upBodyLookAt = value;
            if (_ikTarget != null) {
                _ikTarget.lookAtPosition = _upBodyLookAt;
            }
        }
    }

    SceneTalkID _sceneTalkID = null;
    CharacterStatus _charStatus = null;
    Quaternion lastFaceRotation;
    bool turning;

    // Use this for initialization
    void Awake() {
		_sceneTalkID = GetComponent<SceneTalkID>();
		_charStatus = GetComponent<CharacterStatus>();
        _ikTarget = GetComponent<IKTarget>();

        if (_ikTarget != null) {
            _ikTarget.aimIKEnabled = false;
        }

        // _bodyHeight is 38% of the capsule's scaled height, with a floor of 0.3. For example,
        // height 2 at scale 1 gives 0.76, while height 0.5 gives 0.19, which is raised to 0.3.
        if (_bodyHeight <= 0.0f) {
            float baseBodyHeight = 0.3f;
            _bodyHeight = baseBodyHeight;
            CapsuleCollider capsCollider = gameObject.GetComponent<CapsuleCollider>();
            if (capsCollider != null) {
                float realHeight = capsCollider.height * gameObject.transform.localScale.y;
                _bodyHeight = realHeight * 0.38f; // 0.38 is ratio of bodyHeight to total popo height
            }

            if (_bodyHeight < baseBodyHeight) {
                _bodyHeight = baseBodyHeight;
            }
        }
    }

    private IKTarget _ikTarget;
    bool _stopMove = false;

    public bool stopMove {
        get { return _stopMove; }
        set { _stopMove = value; }
    }

    public float moveDamp {
        get { return _moveDamp; }
        set { _moveDamp = value; }
    }

    public float walkSpeed {
        get { return _walkSpeed; }
        set { _walkSpeed = value; }
    }

	float		_bodyHeight;

    QiangKouAnchor _qiangKouAnchor = null;
    public QiangKouAnchor qiangKouAnchor {
        get { return _qiangKouAnchor; }
        set { _qiangKouAnchor = value; }
    }

    public SceneTalkID sceneTalkID {
        get { return _sceneTalkID; }
    }

    public IKTarget ikTarget {
        get { return _ikTarget; }
    }

    public Vector3 MoveDir {
        get { return _moveDir; }
        set {
            // An unchanged value returns before the talk and HP checks run.
            if (VelteLix.MathUtil.comparePosition(value, _moveDir)) {
                return;
            }
            if (_sceneTalkID != null && !_sceneTalkID.canMove) {
                value = Vector3.zero;
            }

            // 体力が0以下の自プレイヤーは動けない
            bool isZeroHp = false;
            if (_charStatus != null && _charStatus.gamingCharData != null &&
                _charStatus.gamingCharData.hp <= 0) {
                isZeroHp = true;
            }
            // At zero HP only a zero direction is accepted, so a dead player can be stopped but
            // not moved. A refused value leaves the previous direction in place.
            if (MathUtil.comparePosition(value, Vector3.zero, 0.01f) == false &&
                isZeroHp) {
                return;
            }

            // The direction is stored normalized, so the speed in FixedUpdate comes from WalkSpeed
            // alone.
            _moveDir = value.normalized;
        }
    }

    public Vector3 FaceDir {
        get { return _faceDir; }
        set {
            if (VelteLix.MathUtil.comparePosition(value, _faceDir)) {
                return;
            }
            if (_sceneTalkID != null && !_sceneTalkID.canMove) {
                value = Vector3.zero;
            }

            // 体力が0以下の自プレイヤーは動けない
            bool isZeroHp = false;
            if (_charStatus != null && _charStatus.gamingCharData != null &&
                _charStatus.gamingCharData.hp <= 0) {
                isZeroHp = true;
            }
            if (MathUtil.comparePosition(value, Vector3.zero, 0.01f) == false &&
                isZeroHp) {
                return;
            }

            if (value == Vector3.zero) {
                _faceDir = value;
            } else {
                _faceDir = value.normalized;
            }
        }
    }

    Vector3 _shootTargetPosition = Vector3.zero;
    public Vector3 shootTargetPosition {
        get { return _shootTargetPosition; }
        set {
            // A zero value clears the target, and Update treats a zero target as having no target.
            if (MathUtil.comparePosition(value, Vector3.zero)) {
                _shootTargetPosition = Vector3.zero;
                return;
            }
            Vector3 targetPos, standardPos, sourcePosOfWeapon;
            float tempDistance = 10.0f;
            targetPos = value;
            // Both branches read _qiangKouAnchor, so it must already be assigned before a non-zero
            // target is set.
            if (_ikTarget != null) {
                sourcePosOfWeapon = _qiangKouAnchor.position;
            } else {
                sourcePosOfWeapon = _qiangKouAnchor.transform.position;
            }
            // 比较 门面到枪口/穆子弹现在射出的方向 和
            // 人物 到 敌方攻击目标的方向
            // 如果角度太大，则将默认Target设置为10儿米外
            Vector3 v1 = sourcePosOfWeapon - transform.position;
            Vector3 v2 = targetPos - transform.position;
            v1.y = v2.y = 0f;
            float xzAngle = MathUtil.angleXZ(v1, v2);
            // Over 90 degrees on the XZ plane between the player-to-muzzle and player-to-target
            // directions counts as behind. Zero means no target (Update reads it so) and stays zero.
            if (xzAngle > 90.0f && value != Vector3.zero) {
                // Example: with the player at the origin and a target at (0, 3, -4) judged behind,
                // the flat direction (0, 0, -4) gives the point (0, 0, -10) at 10 units. The y is
                // then set back to 3.
                standardPos = targetPos - transform.position;
                standardPos.y = 0;
                Ray ray = new Ray(transform.position, standardPos);
                Vector3 p = ray.GetPoint(tempDistance);
                targetPos = p;
                targetPos.y = value.y;
            } else {
                targetPos = value;
            }
            _shootTargetPosition = targetPos;

        }
    }

    public bool IsActive {
        get { return isActive; }
        set { isActive = value; }
    }

    void Update() {
        bool rightJoystickActive = false;
        if (animController != null) {
            rightJoystickActive = animController.rightJoystickActive;
        }

        Vector3 newFaceDir = FaceDir;

        // ここでprocess射击方向リセット更新
        if (!MathUtil.comparePosition(shootTargetPosition, Vector3.zero)) {
            // With auto fire on and a shoot target set, facing the target overrides FaceDir. y is
            // flattened so the player turns only about the vertical axis.
            if (PlayerStoreData.Instance.AutoFire)
            {
                newFaceDir = shootTargetPosition - transform.position;
                newFaceDir.y = 0;
            }
        }

        Vector3 newDir = newFaceDir;

        // 射撃もしてないが、移動してる時
        if (MathUtil.comparePosition(newFaceDir, Vector3.zero) &&
            !MathUtil.comparePosition(MoveDir, Vector3.zero) &&
            rightJoystickActive == false) {
            // The move direction is used for facing only when there is no facing input, the player
            // is moving and the right joystick is idle.
            newDir = MoveDir;
        }

        // A new target rotation is captured only when the direction changes and is non-zero; a
        // zero direction keeps the last facing.
        if (!MathUtil.comparePosition(newDir, lastFaceDir) &&
            !MathUtil.comparePosition(newDir, Vector3.zero)) {
            turning = true;

            lastFaceDir = newDir;
            lastFaceDir.y = 0f;
            lastFaceRotation = Quaternion.LookRotation(lastFaceDir);
        }

        if (turning) {
            float turnAngle = CommonFunction.AngleAroundYAxis(transform.forward, lastFaceDir);
            // Turning stops only when the angle is exactly zero. Each frame the lerp covers
            // deltaTime*20 of the remaining rotation, about a third at 60 fps.
            if (turnAngle == 0.0f) {
                turning = false;
            }  else {
                transform.rotation = Quaternion.Lerp(transform.rotation, lastFaceRotation, Time.deltaTime * _turnDamp);
            }
        }
    }

    void FixedUpdate() {
        if (IsActive == false || stopMove) {
            return;
        }

        //取得水平移動
		Vector3 targetVelocity	= MoveDir;
		targetVelocity *= WalkSpeed;
		
        //根据前后左右移动数据生成Z轴和X轴上的速度分量
        Vector3 velocityChange = targetVelocity - rigidbody.velocity;
		
        // 速度不需要控制Y轴
        if (rigidbody.useGravity) {
            // Under gravity only horizontal speed is corrected, and vertical motion is left to
            // physics.
            velocityChange.y = 0;
        }

        if (MathUtil.comparePosition(velocityChange, Vector3.zero)) {
            return;
        }

        // Example: MoveDir (1,0,0), WalkSpeed 4 and a current velocity of (1,0,0) give a change of
        // (3,0,0). With the default damp of 50, that becomes an acceleration of 150.
        rigidbody.AddForce(velocityChange * moveDamp, ForceMode.Acceleration);
    }

    public float WalkSpeed {
        get { return walkSpeed; }
        set {
            // Clip speed is the walk speed divided by the adapt speed. For example, walkSpeed 6
            // with walkAnimAdaptSpeed 4 plays the walk clip at 1.5x. Setting the same value again
            // skips the update.
            if (value != walkSpeed) {
                walkSpeed = value;
                if (walkAnim && walkAnimAdaptSpeed > 0) {
                    animation[walkAnim.name].speed = walkSpeed / walkAnimAdaptSpeed;
                }
                if (runAnim && runAnimAdaptSpeed > 0) {
                    animation[runAnim.name].speed = walkSpeed / runAnimAdaptSpeed;
                }
            }
        }
    }

}
