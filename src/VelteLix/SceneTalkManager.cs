using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace VelteLix
{
	/// <summary>
	/// Runs the scripted talks of the battle map. The SceneTalk table holds steps by map
	/// (sceneID), by moment (touchOffCondition) and by order (talkStep); the steps of one talkStep
	/// start together and the next talkStep starts when all of them are done. The battle waits on
	/// waitingTaskPause until the running talk ends. Roles are found by the RoleID of their
	/// SceneTalkID.
	/// </summary>
	public class SceneTalkManager
	{
		public static SceneTalkManager instance = new SceneTalkManager();

		//触发时机
		public const string AweakBattle = "AweakBattle";
		public const string BeforeStartBattle = "BeforeStartBattle";
		public const string FinishBattle = "FinishBattle";
		public const string CreateZombie = "CreateZombie";

		public BattleSceneManager battleSceneManager;
		public BattleSceneNGUI battleSceneNGUI;
		public ZombieSpawnManager spawnManager;
		public bool isTalking = false;
		public bool isBattleFinished = false;
		//场景里的跟随路径点，按Index排序
		public List<Vector3> followPathList = new List<Vector3>();

		private SortedDictionary<int, Vector3> _pathNodes = new SortedDictionary<int, Vector3>();
		private Dictionary<string, GameObject> _roles = new Dictionary<string, GameObject>();
		private List<SceneTalkXMLBean> _allTalks;
		private List<SceneTalkXMLBean> _sceneTalks = new List<SceneTalkXMLBean>();
		private List<SceneTalkXMLBean> _pendingSteps = new List<SceneTalkXMLBean>();
		private List<SceneTalkBean> _runningSteps = new List<SceneTalkBean>();
		private HashSet<string> _firedConditions = new HashSet<string>();
		private Dictionary<string, Action<SceneTalkBean>> _operations;
		private PadInput _pausedInput;

		public SceneTalkManager()
		{
			_operations = new Dictionary<string, Action<SceneTalkBean>>();
			_operations.Add(SceneOperationType.SetPosition, SceneTalkUtils.startSetPosition);
			_operations.Add(SceneOperationType.Move, SceneTalkUtils.startMove);
			_operations.Add(SceneOperationType.CreateRole, SceneTalkUtils.startCreateRole);
			_operations.Add(SceneOperationType.Rotation, SceneTalkUtils.startRotation);
			_operations.Add(SceneOperationType.PlayAnimation, SceneTalkUtils.startPlayAnimation);
			_operations.Add(SceneOperationType.PlayEffect, SceneTalkUtils.startPlayEffect);
			_operations.Add(SceneOperationType.Use3DTalk, bean => SceneTalkUtils.startUse3DTalk(bean, bean.xml.touchOffCondition));
			_operations.Add(SceneOperationType.Use2DTalk, SceneTalkUtils.startUse2DTalk);
			_operations.Add(SceneOperationType.Close2DTalkUI, SceneTalkUtils.startClose2DTalkUI);
			_operations.Add(SceneOperationType.Close3DTalkUI, SceneTalkUtils.startClose3DTalkUI);
			_operations.Add(SceneOperationType.ChangeRoleTag, SceneTalkUtils.startChageRoleTag);
			_operations.Add(SceneOperationType.OnCreateZombie, SceneTalkUtils.startOnCreateZombie);
			_operations.Add(SceneOperationType.FollowStart, SceneTalkUtils.startFollowStart);
			_operations.Add(SceneOperationType.FollowStop, SceneTalkUtils.startFollowStop);
			_operations.Add(SceneOperationType.DestoryRole, SceneTalkUtils.startDestoryRole);
		}

		/// <summary>
		/// Called when a battle map is set up: keeps the map's steps, in talkStep order.
		/// </summary>
		public void start(string sceneID, BattleSceneNGUI ngui, BattleSceneManager manager)
		{
			battleSceneNGUI = ngui;
			battleSceneManager = manager;
			isBattleFinished = false;
			isTalking = false;
			_firedConditions.Clear();
			_pendingSteps.Clear();
			_runningSteps.Clear();

			if (_allTalks == null)
			{
				_allTalks = XMLBeanLoader.loadSceneTalks();
			}
			_sceneTalks.Clear();
			foreach (SceneTalkXMLBean talk in _allTalks)
			{
				if (talk.sceneID == sceneID)
				{
					_sceneTalks.Add(talk);
				}
			}
			_sceneTalks.Sort((a, b) => a.talkStep != b.talkStep ? a.talkStep.CompareTo(b.talkStep) : a.Index.CompareTo(b.Index));
		}

		/// <summary>
		/// Called when the battle scene is left: forgets the map, its roles and its path nodes.
		/// </summary>
		public void stop()
		{
			isTalking = false;
			_pendingSteps.Clear();
			_runningSteps.Clear();
			_sceneTalks.Clear();
			_roles.Clear();
			_pathNodes.Clear();
			followPathList.Clear();
			_pausedInput = null;
			spawnManager = null;
			battleSceneManager = null;
			battleSceneNGUI = null;
		}

		public IEnumerator OnAweakBattle()
		{
			startTalk(AweakBattle);
			yield break;
		}

		public IEnumerator OnBeforeStartBattle()
		{
			startTalk(BeforeStartBattle);
			yield break;
		}

		public IEnumerator OnFinishBattle()
		{
			isBattleFinished = true;
			startTalk(FinishBattle);
			yield break;
		}

		/// <summary>
		/// A zombie with a SceneTalkID starts the talk of condition CreateZombie_{RoleID}, once per
		/// battle. Returns whether a talk started.
		/// </summary>
		public bool OnCreateZombie(GameObject zombieGo)
		{
			if (zombieGo == null)
			{
				return false;
			}
			SceneTalkID talkID = zombieGo.GetComponent<SceneTalkID>();
			if (talkID == null || talkID.RoleID == string.Empty)
			{
				return false;
			}
			return startTalk(CreateZombie + "_" + talkID.RoleID);
		}

		/// <summary>
		/// Runs the current talk frame by frame until its last step is done.
		/// </summary>
		public IEnumerator waitingTaskPause()
		{
			while (isTalking)
			{
				updateSteps();
				if (isTalking)
				{
					yield return null;
				}
			}
		}

		private bool startTalk(string condition)
		{
			if (isTalking || _firedConditions.Contains(condition))
			{
				return false;
			}
			_pendingSteps.Clear();
			foreach (SceneTalkXMLBean talk in _sceneTalks)
			{
				if (talk.touchOffCondition == condition)
				{
					_pendingSteps.Add(talk);
				}
			}
			if (_pendingSteps.Count == 0)
			{
				return false;
			}
			_firedConditions.Add(condition);
			isTalking = true;
			pauseMainPlayer();
			startNextStep();
			return true;
		}

		private void startNextStep()
		{
			_runningSteps.Clear();
			if (_pendingSteps.Count == 0)
			{
				endTalk();
				return;
			}
			int step = _pendingSteps[0].talkStep;
			while (_pendingSteps.Count > 0 && _pendingSteps[0].talkStep == step)
			{
				SceneTalkBean bean = new SceneTalkBean(_pendingSteps[0]);
				_pendingSteps.RemoveAt(0);
				_runningSteps.Add(bean);
				Action<SceneTalkBean> operation;
				if (_operations.TryGetValue(bean.xml.operationKind, out operation))
				{
					operation(bean);
				}
				else
				{
					Debug.Log("Unknown scene operation : " + bean.xml.operationKind + " Index:" + bean.xml.Index);
					bean.complete = true;
				}
				if (bean.xml.operationKind == SceneOperationType.Move && !bean.complete)
				{
					bean.path = new List<Vector3>();
					bean.path.Add(bean.moveTargetPosition);
				}
			}
		}

		private void updateSteps()
		{
			bool allDone = true;
			foreach (SceneTalkBean bean in _runningSteps)
			{
				if (!bean.complete)
				{
					if (bean.path != null)
					{
						updateMove(bean);
					}
					else if (bean.xml.waitTime > 0 && Time.time - bean.startTime >= bean.xml.waitTime)
					{
						bean.complete = true;
					}
				}
				if (bean.complete)
				{
					finishStep(bean);
				}
				else
				{
					allDone = false;
				}
			}
			if (allDone)
			{
				startNextStep();
			}
		}

		// Moves the role to its target; the step ends on arrival.
		private void updateMove(SceneTalkBean bean)
		{
			GameObject roleGo = findRoleByID(bean.xml.roleID);
			if (roleGo == null || roleGo.GetComponent<SceneTalkID>().movementMoter == null)
			{
				bean.complete = true;
				return;
			}
			SceneTalkUtils.setRunningDir(bean, roleGo, bean.moveTargetPosition);
			if (bean.path.Count == 0)
			{
				SceneTalkUtils.stopRunning(roleGo);
				bean.complete = true;
			}
		}

		private void finishStep(SceneTalkBean bean)
		{
			if (bean.effectGo != null)
			{
				UnityEngine.Object.Destroy(bean.effectGo, bean.xml.effectPlayTime);
				bean.effectGo = null;
			}
			if (bean.chatCloudPlayer != null)
			{
				bean.chatCloudPlayer.free();
				bean.chatCloudPlayer = null;
				GameObject roleGo = findRoleByID(bean.xml.roleID);
				if (roleGo != null)
				{
					roleGo.GetComponent<SceneTalkID>().canAttack = true;
				}
			}
		}

		private void endTalk()
		{
			isTalking = false;
			if (_pausedInput != null)
			{
				_pausedInput.enabled = true;
				_pausedInput = null;
			}
		}

		// The player's pad is turned off while a talk runs, and back on after it only if the talk
		// turned it off.
		private void pauseMainPlayer()
		{
			GameObject player = findRoleByID("MainRole");
			if (player == null)
			{
				return;
			}
			PadInput input = player.GetComponent<PadInput>();
			if (input != null && input.enabled)
			{
				input.enabled = false;
				_pausedInput = input;
			}
		}

		public void addRole(string roleID, GameObject roleGo)
		{
			if (roleID == null || roleID == string.Empty || roleGo == null)
			{
				return;
			}
			_roles[roleID] = roleGo;
		}

		/// <summary>
		/// Removes the role only while the ID still points at this object.
		/// </summary>
		public void removeRole(string roleID, GameObject roleGo)
		{
			if (roleID == null || roleID == string.Empty)
			{
				return;
			}
			GameObject go;
			if (_roles.TryGetValue(roleID, out go) && (go == roleGo || go == null))
			{
				_roles.Remove(roleID);
			}
		}

		public GameObject findRoleByID(string roleID)
		{
			if (roleID == null || roleID == string.Empty)
			{
				return null;
			}
			GameObject go;
			if (_roles.TryGetValue(roleID, out go) && go != null)
			{
				return go;
			}
			return null;
		}

		/// <summary>
		/// Points every follower of this role at the role's current object again, after the
		/// object was replaced (a gun change builds a new hero).
		/// </summary>
		public void refreshFollowTarget(string roleID)
		{
			foreach (GameObject go in new List<GameObject>(_roles.Values))
			{
				if (go == null)
				{
					continue;
				}
				NpcFollowAI ai = go.GetComponent<NpcFollowAI>();
				if (ai == null)
				{
					continue;
				}
				if (ai.followRoleID == roleID)
				{
					ai.followRoleID = roleID;
				}
				if (ai.followNearID == roleID)
				{
					ai.followNearID = roleID;
				}
			}
		}

		public void addActiveFollowPathNode(int index, Vector3 pos)
		{
			_pathNodes[index] = pos;
			followPathList.Clear();
			followPathList.AddRange(_pathNodes.Values);
		}

		/// <summary>
		/// The main hero's lines stand on the left of the talk panel, every other speaker's on the
		/// right.
		/// </summary>
		public void show2DTalkUI(string roleID, string message)
		{
			if (battleSceneNGUI == null)
			{
				return;
			}
			battleSceneNGUI.showTalkUI();
			bool left = roleID == "2DMainRole" || roleID == "MainRole";
			battleSceneNGUI.leftTalkLabel.text = left ? message : string.Empty;
			battleSceneNGUI.rightTalkLabel.text = left ? string.Empty : message;
		}

		public void hide2DTalkUI()
		{
			if (battleSceneNGUI != null)
			{
				battleSceneNGUI.hideTalkUI();
			}
		}

		public void show3DTalkUI()
		{
			if (battleSceneNGUI != null)
			{
				battleSceneNGUI.show3DTalkUI();
			}
		}

		public void hide3DTalkUI()
		{
			if (battleSceneNGUI != null)
			{
				battleSceneNGUI.hide3DTalkUI();
			}
		}

		public void showHelpDeadUI()
		{
			if (battleSceneNGUI != null)
			{
				battleSceneNGUI.showHelpDeadUI();
			}
		}
	}
}
