/*
 * Drives a non-player character that follows a role along terrain paths, optionally keeps near a
 * second role, and fires a skill when zombies crowd it. Callers set followRoleID, optionally
 * followNearID, skillID and skillCDTime, and then call startFollowAI, which subdivides any scene
 * follow path and starts aiTick. Every 0.1 seconds aiTick picks a goal and requests an A* path
 * through findPath, whose callback stores the path in _followAIBean. It then steers with
 * setRunningDir or halts with stopRunning.
 */
using System.Collections;
using System.Collections.Generic;
using VelteLix;

public class NpcFollowAI : UnityEngine.MonoBehaviour
{
	private SinglePlayerController _playerController;
	private string _followRoleID;
	private UnityEngine.Transform _followTarget;
	private UnityEngine.Vector3 _followTargetPos = UnityEngine.Vector3.zero;
	private SceneTalkID _followTalkID;
	private bool _followTargetIsRole;
	/// <summary>
	/// Stop radius and goal from the last arrival, reused while the goal has not moved so the
	/// radius is not re-rolled every tick.
	/// </summary>
	private float _oldArriveDistance;
	private UnityEngine.Vector3 _oldArriveFollowTargetPos = UnityEngine.Vector3.zero;
	
	private string _followNearID;
	private UnityEngine.Transform _followNearTarget;
	private UnityEngine.Vector3 _followNearTargetPos = UnityEngine.Vector3.zero;
	
	/// <summary>
	/// Index into _followPathList of the waypoint being approached; a zero _currentPathNodePos
	/// means no follow path is in use.
	/// </summary>
	private int _currentPathNodeIndex;
	private UnityEngine.Vector3 _currentPathNodePos = UnityEngine.Vector3.zero;
	private float _compareMinD = 0.5f;
	private List<UnityEngine.Vector3> _followPathList;
	
	private SceneTalkID _followNearTalkID;
	private bool _followNearIsRole;
	
	private bool _start;
	private FollowAIBean _followAIBean = new FollowAIBean();
	
	private int _skillID;
	private float _skillCDTime;
	
	
	private void OnTriggerEnter(UnityEngine.Collider collision)
	{
	}
	
	public void OnHpChange(int hp, int maxHp)
	{
	}
	
	/// <summary>
	/// Each tick refreshes goal positions, tries the skill, holds back for the near role, pauses
	/// after a stop, and then either stops on arrival or re-paths and steers.
	/// </summary>
	IEnumerator aiTick()
	{
		float delayTime = 0.1f;
		
		float targetMinDistance = 0.5f;
		float nearMaxDistance = 2f;
		float curNearMaxDistance = nearMaxDistance;
		float lastPlaySkillTime = 0;
		bool arriveTarget = false;
		
		bool nearTargetStop = false;
		bool followTargetStop = false;
		
		float nearNodeDistance = 0;
		bool nearHaveZombie = false;
		bool isBehind = false;
		while(_start)
		{
			if(_followTarget != null)
			{
				_followTargetPos = _followTarget.position;
			}
			
			if(this._followNearTarget != null)
			{
				_followNearTargetPos = _followNearTarget.position;
			}
			
			// 检测攻击
			if(skillID > 0)
			{
				// A lastPlaySkillTime of 0 allows the first use without a cooldown;
				// isHaveZombie(5, 1) needs at least two live zombies within 5 units.
				if(UnityEngine.Time.time - lastPlaySkillTime > this.skillCDTime || lastPlaySkillTime == 0)
				{
					nearHaveZombie = this.isHaveZombie(5, 1);
					if(nearHaveZombie)
					{
						lastPlaySkillTime = UnityEngine.Time.time;
						this._playerController.TryUseSkill(skillID);
					}
				}
			}
			
			
			if(this._followNearTarget != null)
			{
				nearNodeDistance = 0;
				isBehind = false;
				// Path waypoints replace the goal only here, so they steer the NPC only while a
				// near role is set; otherwise the goal returns to the follow target at the top of
				// each tick.
				if(!MathUtil.comparePosition(_currentPathNodePos, UnityEngine.Vector3.zero))
				{
					_followTargetPos = _currentPathNodePos;
				}
				
				nearNodeDistance = MathUtil.distanceXZ(_followNearTargetPos, this.transform.position);
				nearHaveZombie = this.isHaveZombie(3.9f, 2);
				isBehind = this.isNearRoleBehind();
				
				
				// Stops while more than two zombies are within 3.9 units, or while it is at least
				// curNearMaxDistance from the near role and isNearRoleBehind is false; when that
				// check is true, the NPC keeps moving even if far.
				if(nearHaveZombie || (nearNodeDistance >= curNearMaxDistance && !isBehind))
				{
					this.stopRunning();
					nearTargetStop = true;
					yield return new UnityEngine.WaitForSeconds(delayTime);
					continue;
				}
			}
			// The first tick after a stop only waits 0.6 to 1 seconds, and re-rolls the near-role
			// leash to between 1.5 and 2.5.
			if(nearTargetStop)
			{
				
				nearTargetStop = false;
				curNearMaxDistance = MathUtil.random(nearMaxDistance - 0.5f, nearMaxDistance + 0.5f);
				
				yield return new UnityEngine.WaitForSeconds(MathUtil.random(0.6f, 1f));
			}
			else if(followTargetStop)
			{
				followTargetStop = false;
				
				yield return new UnityEngine.WaitForSeconds(MathUtil.random(0.6f, 1f));
			}
			else
			{
				float pathNodeDistance = MathUtil.distanceXZ(_followTargetPos, this.transform.position);
				if(this._followTargetIsRole)
				{
					// A fresh radius of 1.5 to 3 is rolled only if the goal moved since the last
					// arrival or no arrival has happened yet.
					if(!MathUtil.comparePosition(_oldArriveFollowTargetPos, _followTargetPos) || _oldArriveDistance == 0)
					{
						targetMinDistance = MathUtil.random(1.5f, 3f);
					}
					else
					{
						targetMinDistance = _oldArriveDistance;
					}
					
				}
				else
				{
					if(!MathUtil.comparePosition(_oldArriveFollowTargetPos, _followTargetPos) || _oldArriveDistance == 0)
					{
						targetMinDistance = MathUtil.random(1.5f, 3f);
					}
					else
					{
						targetMinDistance = _oldArriveDistance;
					}
					
					
					// With both roles set, the radius rises to 3 whenever the follow role itself
					// is within 3 units, even when the goal is a path waypoint.
					if(this._followNearTarget != null && _followTarget != null)
					{
						float td = MathUtil.distanceXZ(_followTarget.transform.position, this.transform.position);
						if(td < 3)
						{
							targetMinDistance = 3;
						}
					}
					
				}
				
				arriveTarget = false;
				
				if(pathNodeDistance < targetMinDistance)
				{
					arriveTarget = true;
					// Reaching the current path waypoint advances to the next one instead of
					// stopping; arrival counts only after the last waypoint.
					if(this._followPathList !=null && _followPathList.Count > 0 && MathUtil.comparePosition(_followTargetPos, _currentPathNodePos))
					{
						this._currentPathNodeIndex ++;
						if(this._currentPathNodeIndex >= this._followPathList.Count)
						{
							arriveTarget = true;
						}
						else
						{
							this._currentPathNodePos = _followPathList[_currentPathNodeIndex];
							this._followTargetPos = this._currentPathNodePos;
							arriveTarget = false;
						}
					}
				}
				
				if(arriveTarget)
				{
					this.stopRunning();
					this._oldArriveFollowTargetPos = this._followTargetPos;
					this._oldArriveDistance = targetMinDistance;
					
					// Without a near role, the next tick pauses 0.6 to 1 seconds.
					if(this._followNearTarget == null)
					{
						followTargetStop = true;
					}
				}
				else
				{
					// A new search is requested on every moving tick; setRunningDir steers along
					// whatever path the latest completed search stored.
					this.findPath(this.transform.position, _followTargetPos);
					this.setRunningDir();
				}
				
				yield return new UnityEngine.WaitForSeconds(delayTime);
			}
		}
	}
	
	/// <summary>
	/// Subdivides the follow path. A segment shorter than 3 on the XZ plane keeps only its end
	/// point, while a longer one becomes points every 3 units from its start, while the offset is
	/// under its length minus 3. The final point is appended after the loop. Example: (0,0,0) to
	/// (10,0,0) gives x = 0, 3, 6, then 10 if it is last.
	/// </summary>
	private List<UnityEngine.Vector3> splitFollowPathList()
	{
		List<UnityEngine.Vector3> list = new List<UnityEngine.Vector3>();
		List<UnityEngine.Vector3> oldList = new List<UnityEngine.Vector3>();
		UnityEngine.Vector3 pos1 = UnityEngine.Vector3.zero;
		UnityEngine.Vector3 pos2 = UnityEngine.Vector3.zero;
		UnityEngine.Vector3 defPos = UnityEngine.Vector3.zero;
		UnityEngine.Vector3 pos;
		float d;
		float movePathDistance = 3f;
		
		
		int count = this._followPathList.Count;
		UnityEngine.Ray ray;
		
		for(int i = 0; i < count; i ++)
		{
			// pos1 and pos2 fill in turn, with zero counting as unset; once both are set the
			// segment is emitted and its end becomes the next start.
			if(MathUtil.comparePosition(pos1, defPos))
			{
				pos1 = this._followPathList[i];
			}
			else if(MathUtil.comparePosition(pos2, defPos))
			{
				pos2 = this._followPathList[i];
			}
			
			if(!MathUtil.comparePosition(pos1, defPos) && !MathUtil.comparePosition(pos2, defPos))
			{
				
				d = MathUtil.distanceXZ(pos1, pos2);
				
				ray = new UnityEngine.Ray(pos1, pos2 - pos1);
				
				if((d - movePathDistance) < 0f)
				{
					list.Add(pos2);
				}
				else
				{
					
					for(float f = 0; f < d - movePathDistance; f += movePathDistance)
					{
						pos = ray.GetPoint(f);
						list.Add(pos);
					}
				}
				
				
				pos1 = this._followPathList[i];
				pos2 = UnityEngine.Vector3.zero;
			}
		}
		if(!MathUtil.comparePosition(pos1, defPos) && !MathUtil.comparePosition(pos2, defPos))
		{
			d = MathUtil.distanceXZ(pos1, pos2);
			
			ray = new UnityEngine.Ray(pos1, pos2 - pos1);
			
			if((d - movePathDistance) < 0f)
			{
				list.Add(pos2);
			}
			else
			{
				for(float f = 0; f < d - movePathDistance; f += movePathDistance)
				{
					pos = ray.GetPoint(f);
					list.Add(pos);
				}
			}
			list.Add(pos2);
		}else if(!MathUtil.comparePosition(pos1, defPos))
		{
			list.Add(pos1);
		}
		
		pos1 = UnityEngine.Vector3.zero;
		pos2 = UnityEngine.Vector3.zero;
		
		count = list.Count;
		for(int i = 0; i< count; i ++)
		{
			pos = list[i];
			oldList.Add(pos);
			for(int j = i + 1; j < count;j ++)
			{
				pos2 = list[i];
				d = MathUtil.distanceXZ(pos, pos2);
				if(d >= movePathDistance * 0.6f)
				{
					i = j;
					break;
				}
			}
		}
		
		// Ensures the result ends with the last generated point.
		if(!MathUtil.comparePosition(oldList[oldList.Count -1], list[list.Count -1]))
		{
			pos = list[list.Count - 1];
			oldList.Add(pos);
		}
		
		return oldList;
	}
	
	/// <summary>
	/// Finds the path node nearest the near role and looks one node past it, unless it is the last
	/// node. It uses the NPC's own node index instead if that is further along. It returns true
	/// when the NPC is farther from that node than the near role is; e.g. with nearest node 2 of 5
	/// and the NPC at node 4, node 4 is compared. It returns false with no path, no near role, or
	/// an index past the end.
	/// </summary>
	private bool isNearRoleBehind()
	{
		if(this._followPathList == null || this._followPathList.Count == 0 || this._followNearTarget == null)
		{
			return false;
		}
		
		UnityEngine.Vector3 nodePos;
		UnityEngine.Vector3 pos = new UnityEngine.Vector3();
		float d;
		
		float minD = 1000f;
		int nearIndex = 0;
		pos = this._followPathList[0];
		for(int i = 0; i < this._followPathList.Count; i ++)
		{
			nodePos = this._followPathList[i];
			d = MathUtil.getDistanceSqr(nodePos, this._followNearTarget.position);
			
			if(minD > d)
			{
				minD = d;
				pos = nodePos;
				nearIndex = i;
			}
		}
		
		if(nearIndex == this._followPathList.Count - 1)
		{
			
		}
		else if(nearIndex == 0)
		{
			if(this._followPathList.Count > 1)
			{
				nearIndex ++;
			}
		}
		else
		{
			nearIndex ++;
		}
		
		if(this._currentPathNodeIndex > nearIndex)
		{
			nearIndex = this._currentPathNodeIndex;
		}
		
		if(nearIndex >= this._followPathList.Count)
		{
			return false;
		}
		
		float distanceNear = MathUtil.getDistanceSqr(this._followPathList[nearIndex], this._followNearTarget.position);
		float distancePlayer = MathUtil.getDistanceSqr(this._followPathList[nearIndex], this.transform.position);
		
		if(distancePlayer > distanceNear)
		{
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// followRoleID must be set first, because its position is appended as the last waypoint before
	/// subdivision; a second call while running does nothing.
	/// </summary>
	public void startFollowAI()
	{
		if(this._start)
		{
			return;
		}
		this._start = true;
		this._oldArriveDistance = 0;
		this._oldArriveFollowTargetPos = UnityEngine.Vector3.zero;
		this._playerController = this.GetComponent<SinglePlayerController>();
		this._currentPathNodePos = UnityEngine.Vector3.zero;
		this._currentPathNodeIndex = 0;
		this._followPathList = SceneTalkManager.instance.followPathList;
		if(this._followPathList != null && this._followPathList.Count > 0)
		{
			this._followPathList.Add(this._followTargetPos);
			this._followPathList = this.splitFollowPathList();
			
			this._currentPathNodePos = this._followPathList[0];
			this._currentPathNodeIndex = 0;
		}
		StartCoroutine(this.aiTick());
		
		UnityEngine.Debug.Log("start follow ai");
	}
	
	/// <summary>
	/// Clearing _start ends the aiTick loop at its next check; stopRunning zeroes movement at once.
	/// </summary>
	public void stopFollowAI()
	{
		if(!this._start)
		{
			return;
		}
		this._start = false;
		StopCoroutine("aiTick");
		this.stopRunning();
		UnityEngine.Debug.Log("stop follow ai");
	}
	
	public string followRoleID
	{
		get
		{
			return this._followRoleID;
		}
		// An unknown id clears the stored id and logs it, leaving any earlier target in place; a
		// found role also starts a first path search from the current position.
		set
		{
			this._followRoleID = value;
			UnityEngine.GameObject go = SceneTalkManager.instance.findRoleByID(this._followRoleID);
			
			if(go == null)
			{
				this._followRoleID = string.Empty;
				UnityEngine.Debug.Log("No find follow role go : " + value);
				return;
			}
			this._followTarget = go.transform;
			this._followTargetPos = this._followTarget.position; 
			
			this._followTalkID = go.GetComponent<SceneTalkID>();
			if(this._followTalkID.movementMoter != null)
			{
				// Set only when the role has a movement motor; role targets skip aiTick's 3-unit
				// radius rule.
				this._followTargetIsRole = true;
			}
			
			this.findPath(this.transform.position, this._followTargetPos);
		}
	}
	
	private void findPath(UnityEngine.Vector3 srcPos, UnityEngine.Vector3 destPos)
	{
		AStarManager.instance.findTerrainPath(srcPos, destPos, this.findPathComplete);
	}
	
	/// <summary>
	/// Ignores a null event or missing list, smooths the path when GameData.pathSmoothModifier
	/// exists, appends the destination if the path ends elsewhere, and replaces the stored path. An
	/// empty list stays empty.
	/// </summary>
	private void findPathComplete(Events evt)
	{
		if(evt == null)
		{
			return;
		}
		
		object val = evt.data.get("list");
		if(val == null)
		{
			UnityEngine.Debug.Log("find Path list is null");
			return;
		}
		
		List<UnityEngine.Vector3> list = val as List<UnityEngine.Vector3>;
		
		UnityEngine.Vector3 destPosition = (UnityEngine.Vector3)evt.data.get("destPosition");
		if(GameData.pathSmoothModifier != null)
		{
			list = GameData.pathSmoothModifier.SmoothSimple(list);
		}
		UnityEngine.Vector3 pos;
		if(list.Count > 0)
		{
			pos = list[list.Count - 1];
			if(!MathUtil.comparePosition(pos, destPosition))
			{
				list.Add(destPosition);
			}
		}
		this._followAIBean.path = list;
	}
	
	/// <summary>
	/// A waypoint is dropped as reached once pathNodeDistance minus the distance travelled since
	/// the leg began is at most GameConstants.minDistance; e.g. a 4-unit leg with 3.9 travelled
	/// leaves 0.1. While pathNodeDistance is still 0, the first waypoint is dropped at once unless
	/// minDistance is negative.
	/// </summary>
	private void setRunningDir()
	{
		if(this._followAIBean == null || this._followAIBean.path == null || this._followAIBean.path.Count == 0)
		{
			return;
		}
		SceneTalkID talkID = this.GetComponent<SceneTalkID>();
		
		float d = 0;
		
		UnityEngine.Vector3 pos;
		
		UnityEngine.Vector3 dirToTarget = UnityEngine.Vector3.zero;
		
		pos = this._followAIBean.path[0];
		float nd = MathUtil.distanceXZ(this._followAIBean.pathNodeSrcPostion, this.transform.position);
		if((this._followAIBean.pathNodeDistance - nd) <= GameConstants.minDistance)
		{
			this._followAIBean.path.RemoveAt(0);
			
			if(this._followAIBean.path.Count == 0)
			{
				return;
			}
			pos = this._followAIBean.path[0];
		}
		// A new waypoint starts a new leg by recording its distance, target and start point for
		// the reached test.
		if(!MathUtil.comparePosition(pos,this._followAIBean.pathNodeDestPostion))
		{
			d = MathUtil.distanceXZ(pos, this.transform.position);
			this._followAIBean.pathNodeDistance = d;
			this._followAIBean.pathNodeDestPostion = pos;	
			this._followAIBean.pathNodeSrcPostion = this.transform.position;
		}
		
		pos.y = this.transform.position.y;
		
		dirToTarget = pos - this.transform.position;
		dirToTarget.Normalize();
		
		if(MathUtil.comparePosition(pos, this.transform.position))
		{
			return;
		}
		
		talkID.movementMoter.IsActive = true;
			
		talkID.movementMoter.MoveDir = dirToTarget;
			
		// Facing is left alone while the controller is shooting.
		if(this._playerController != null && !this._playerController.isShoot)
		{
			talkID.movementMoter.FaceDir = dirToTarget;
		}
	}
	
	/// <summary>
	/// Zeroes velocity unless the rigidbody is kinematic, and leaves the motor active with zero
	/// move and face directions; without a SceneTalkID it does nothing.
	/// </summary>
	private void stopRunning()
	{

		SceneTalkID talkID = this.GetComponent<SceneTalkID>();
		if(talkID == null)
		{
			return;
		}
		
		if(this.rigidbody != null && !this.rigidbody.isKinematic)
		{
			this.rigidbody.velocity = UnityEngine.Vector3.zero;
		}
		
			
			talkID.movementMoter.IsActive = true;
			talkID.movementMoter.MoveDir = UnityEngine.Vector3.zero;
			
			talkID.movementMoter.FaceDir = UnityEngine.Vector3.zero;
	
	}
	
	public string followNearID
	{
		get
		{
			return this._followNearID;
		}
		// Same lookup as followRoleID but without a path search; once set, aiTick holds back for
		// this role and steers by the follow path.
		set
		{
			this._followNearID = value;
			UnityEngine.GameObject go = SceneTalkManager.instance.findRoleByID(this._followNearID);
			
			if(go == null)
			{
				this._followNearID = string.Empty;
				UnityEngine.Debug.Log("No find follow Near role go : " + value);
				return;
			}
			this._followNearTarget = go.transform;
			this._followNearTargetPos = this._followNearTarget.position;
			
			this._followNearTalkID = go.GetComponent<SceneTalkID>();
			
			if(this._followNearTalkID.movementMoter != null)
			{
				this._followNearIsRole = true;
			}
		}
	}
	
	/// <summary>
	/// Counts Zombie-tagged objects within minDistance on the XZ plane, skipping null entries and
	/// those underground, blast-dying or dying. Objects without a ZombieAIStateController are still
	/// counted. Returns true only when the count exceeds maxCount, e.g. maxCount 2 needs three.
	/// </summary>
	private bool isHaveZombie(float minDistance, int maxCount)
	{
		 UnityEngine.GameObject[] gos= FindTag.instance.finds("Zombie", false);
		
		if(gos == null || gos.Length == 0)
		{
			return false;	
		}
		
		int count = 0;
		ZombieAIStateController status;
		
		foreach(UnityEngine.GameObject go in gos)
		{
			if(go == null)
			{
				continue;
			}
			status = go.GetComponent<ZombieAIStateController>();
			if(status != null && (status.CurrentState == ZombieState.UnderGround || status.CurrentState == ZombieState.DieBlasting || status.CurrentState == ZombieState.Dying))
			{
				continue;
			}
			
			if(MathUtil.distanceXZ(go.transform.position, this.transform.position) < minDistance)
			{
				count ++;
			}
		}
		
		if(count > maxCount)
		{
			return true;
		}
		
		
		return false;
	}
	
	/// <summary>
	/// Values above 0 enable skill use in aiTick, and skillCDTime sets the minimum seconds between
	/// uses.
	/// </summary>
	public int skillID
	{
		get
		{
			return this._skillID;	
		}
		set
		{
			this._skillID = value;
		}
	}
	
	public float skillCDTime
	{
		get
		{
			return this._skillCDTime;
		}
		set
		{
			this._skillCDTime = value;
		}
	}
}
