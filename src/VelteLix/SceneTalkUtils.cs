/*
 * Starts each kind of scripted scene step on roles that the SceneTalkManager singleton finds by
 * ID: talk lines, moves, placement, role creation, tag changes and follow AI. Every start method
 * takes a SceneTalkBean, stamps its startTime and runs the shared effect-and-sound step. Most of
 * them mark the bean complete at once when its xml waitTime is 0 and otherwise leave complete
 * unset. Roles made or renamed here carry a SceneTalkID that is removed from the manager, given
 * its new RoleID and added back, so lookups see the new ID. The path-steering, stopping and
 * zombie-release helpers act on the same SceneTalkID state.
 */
using UnityEngine;

namespace VelteLix
{
	public class SceneTalkUtils
	{
		/// <summary>
		/// Each of the five rows pairs a follow-skill name with skill ID text. startFollowStart
		/// compares xml.followSkill against column 0 and parses column 1 into the skill ID.
		/// </summary>
		public readonly static string[,] _followSkillArray = new string[,]{
			{"放置地雷","5006"},
			{"呼叫空袭","5010"},
			{"召唤宠物","5011"},
			{"发射烟雾","5016"},
			{"召唤机枪","5020"}
		};
		
		//需要玩家死后召唤队友的场景mapID列表
		public static int[] CreateDeadHelpMapIDs = new int[]{902};
		
		/// <summary>
		/// Builds the player's character holding a gun as a talk role. A 0 for selectedCharID or
		/// gunId means the stored selection is used. If either value is still not positive, or the
		/// weapon data or model can't be made, the method returns null.
		/// </summary>
		public static GameObject createMainRole(bool is2D = false, int selectedCharID = 0, int gunId = 0)
		{
			if (selectedCharID == 0) {
				selectedCharID = PlayerStoreData.Instance.selectedCharID;	
			}
			if (gunId == 0) {
				gunId = PlayerStoreData.Instance.SelectedChar.outfit.currentGunID;
			}
			if (selectedCharID <= 0 || gunId <= 0) {
				return null;
			}
			// charData is indexed from 0, so character ID 1 reads charData[0].
			string charName = PlayerStoreData.Instance.charData[selectedCharID - 1].charName;					
			string AttackModelName = StaticGameScripts.GetSceneScript("SelectCharacter").GetScript("CharName" + selectedCharID);
			WeaponData gunData = StaticGameData.GetWeaponData(gunId);
			if (gunData == null) {
				Debug.Log("gun is null, gunId:" + gunId);
				return null;
			}
			// The model name is charName + "-" + weaponType, the same suffix recorded below in
			// createRoleLibraryPath.
			GameObject objRole  = CharacterModelManager.CreateNewCharacter(charName + "-"+ gunData.weaponType, gunData);
			if(objRole == null)
			{
				Debug.Log("rolego is null, modelName:" + charName);
				return null;
			}
			// This is the same placement createRole uses: 180 degrees about Y, at (0, 0.5, 0),
			// with unit scale.
			objRole.transform.rotation = Quaternion.Euler(new Vector3(0, 180, 0));
			objRole.transform.position = new Vector3(0, 0.5f, 0);
			objRole.transform.localScale = Vector3.one;

			SceneTalkID talkID = objRole.GetComponent<SceneTalkID>();
			if (talkID == null) {
				talkID = objRole.AddComponent<SceneTalkID>();	
			}
			// The role is unregistered first so its old RoleID leaves the manager, and it is
			// re-added once the new ID is set. Every RoleID change in this class keeps this
			// remove, set, add order.
			talkID.removeRole();                             
			talkID.createRoleLibraryPath = CharacterModelManager.CharModelBasePath + charName + "-"+ gunData.weaponType;
			SinglePlayerController singlePlayerController = objRole.GetComponent<SinglePlayerController>();
			if (singlePlayerController != null) {
				singlePlayerController.isMain = false;				
			}
			CharacterStatus status = objRole.GetComponent<CharacterStatus>();
			if (status != null) {
				status.refreshScale();
			}
			Weapon weapon = objRole.GetComponent<Weapon>();
			if (weapon != null) {
				weapon.refreshGunFlashLight();
			}
			// 2D roles go onto the NGUI layer, get the TalkRole tag and register as 2DMainRole.
			// All other roles register as MainRole.
			if (is2D) {
				GameObjectUtil.changeLayer(objRole, LayerMask.NameToLayer("NGUI"));
				objRole.tag = "TalkRole";
				talkID.RoleID = "2DMainRole";         
			}
            else
            {
                Debug.Log("CreateMainRole tag:" + objRole.tag);
                talkID.RoleID = "MainRole";
            }
			talkID.addRole();
			return objRole;
		}
		
		/// <summary>
		/// Loads and instantiates roleLibPath, or uses roleGo when one is passed, then prepares it
		/// the way createMainRole does. An empty path or ID, or a failed load, returns null. roleID
		/// is only checked for emptiness: the role still registers as MainRole or 2DMainRole, so
		/// callers that need another ID re-register it, as startCreateRole does.
		/// </summary>
		public static GameObject createRole(string roleLibPath, string roleID, bool is2D = false, GameObject roleGo = null)
		{
			if (roleLibPath == string.Empty || roleID == string.Empty) {
				return null;
			}
			if (roleGo == null) {
				// Passing an existing roleGo skips loading, so that object is turned into a talk
				// role in place.
				GameObject objRoleRes = SceneTools.LoadResources(roleLibPath) as GameObject;
				if(objRoleRes == null)
				{
					return null;
				}
				roleGo = Object.Instantiate(objRoleRes) as GameObject;
			}
			if(roleGo == null)
			{
				Debug.Log("roleGo is null, roleLibPath:" + roleLibPath);
				return null;
			}
			// A kinematic rigidbody without gravity moves only through transform changes.
			// startFollowStart turns physics back on when the role starts following.
			if(roleGo.rigidbody != null)
			{
				roleGo.rigidbody.isKinematic = true;
				roleGo.rigidbody.useGravity = false;
			}
			roleGo.transform.rotation = Quaternion.Euler(new Vector3(0, 180, 0));
			roleGo.transform.position = new Vector3(0, 0.5f, 0);
			roleGo.transform.localScale = Vector3.one;

			SceneTalkID talkID = roleGo.GetComponent<SceneTalkID>();
			if (talkID == null) {
				talkID = roleGo.AddComponent<SceneTalkID>();	
			}
			talkID.removeRole();
			talkID.createRoleLibraryPath = roleLibPath;
			SinglePlayerController singlePlayerController = roleGo.GetComponent<SinglePlayerController>();
			if(singlePlayerController != null)
			{
				singlePlayerController.isMain = false;
			}
			if (is2D) {
				GameObjectUtil.changeLayer(roleGo, LayerMask.NameToLayer("NGUI"));
				roleGo.tag = "TalkRole";
				talkID.RoleID = "2DMainRole";  
			} else {
				talkID.RoleID = "MainRole";  
			}
			CharacterStatus status = roleGo.GetComponent<CharacterStatus>();
			if (status != null) {
				status.refreshScale();
			}
			talkID.addRole();
			return roleGo;
		}

        public static GameObject changeGun(int gunID)
		{
			return null;
		}
		
		/// <summary>
		/// Starts a 2D dialogue line. It plays the optional chat animation on the speaker and shows
		/// the message in the 2D talk UI under xml.roleID. The UI is shown even when no role is
		/// found. With waitTime 0 the step completes at once, whether or not the role exists.
		/// </summary>
		public static void startUse2DTalk(SceneTalkBean talkBean)
		{
			if (talkBean == null) {
				return;
			}
			
			talkBean.startTime = Time.time;
            startCommonTalkTask(talkBean);
			
			GameObject objRole = null;
			string roleID = talkBean.xml.roleID;
			// The speaker object is needed only for the chat animation, because the 2D UI is
			// addressed by ID.
			objRole = SceneTalkManager.instance.findRoleByID(roleID);
			if (objRole == null && talkBean.xml.waitTime == 0) {
				talkBean.complete = true;
			}

		    #region 播放 聊天 动作
            if (objRole != null && talkBean.xml.chatAniName != string.Empty)
            {
                Animation ani = objRole.GetComponent<Animation>();
                if (ani != null)
                {
                    AnimationClip clip = ani.GetClip(talkBean.xml.chatAniName);
                    if (clip != null)
                    {
                        ani.CrossFade(talkBean.xml.chatAniName);
						/*如果动画需要循环播放，需要人为写程序控制*/
                        clip.wrapMode = WrapMode.Once;
                    }
                }
            }
		    #endregion

			if (talkBean.xml.waitTime == 0) {
	            talkBean.complete = true;
			}
            SceneTalkManager.instance.show2DTalkUI(talkBean.xml.roleID, talkBean.xml.chatMessage);
		}
		
		/// <summary>
		/// Starts a 3D dialogue line as a chat cloud over the role, stores the cloud on the bean
		/// and stops the speaker from attacking. With waitTime 0 the step completes and the 3D talk
		/// UI is hidden; any other value shows the UI.
		/// </summary>
		public static void startUse3DTalk(SceneTalkBean talkBean, string touchOffCondition)
		{
			if (talkBean == null) {
				return;
			}
			
			talkBean.startTime = Time.time;
            startCommonTalkTask(talkBean);
			
			//show 3D talk
            GameObject roleGo = SceneTalkManager.instance.findRoleByID(talkBean.xml.roleID);
            // playChatCloud returns null for a missing role or an empty message, so
            // chatCloudPlayer can be null here.
            talkBean.chatCloudPlayer = playChatCloud(roleGo, talkBean.xml.chatMessage);
            SceneTalkID talkID = roleGo != null ? roleGo.GetComponent<SceneTalkID>() : null;
            if (talkID != null)
            {
                talkID.canAttack = false;
            }
		    #region 播放 聊天 动作
            if (roleGo != null && talkBean.xml.chatAniName != string.Empty)
            {
                Animation ani = roleGo.animation;
                if (ani != null)
                {
                    AnimationClip clip = ani.GetClip(talkBean.xml.chatAniName);
                    if (clip != null)
                    {
                        ani.CrossFade(talkBean.xml.chatAniName);
						/*如果动画需要循环播放，需要人为写程序控制*/
                        clip.wrapMode = WrapMode.Once;
                    }
                }
            }
		    #endregion
			
			if (talkBean.xml.waitTime == 0) {
	            talkBean.complete = true;
                SceneTalkManager.instance.hide3DTalkUI();
			} else {
                SceneTalkManager.instance.show3DTalkUI();
			}
		}
		
		/// <summary>
		/// Only the shared effect and sound step runs. With waitTime 0 the bean is marked complete
		/// before that step starts.
		/// </summary>
		public static void startPlayEffect(SceneTalkBean talkBean)
		{
			if (talkBean == null) {
				return;
			}
			
			talkBean.startTime = Time.time;
			if (talkBean.xml.waitTime == 0) {
	            talkBean.complete = true;
			}
            startCommonTalkTask(talkBean);
		}
		
		/// <summary>
		/// Plays xml.aniName on the role, looping it when aniLoop is set and playing it once
		/// otherwise. Completion for waitTime 0 is set before the role lookup, so such a step
		/// completes even when the role is missing.
		/// </summary>
		public static void startPlayAnimation(SceneTalkBean talkBean)
		{
			if (talkBean == null) {
				return;
			}
			
			talkBean.startTime = Time.time;
			if (talkBean.xml.waitTime == 0) {
	            talkBean.complete = true;
			}
            startCommonTalkTask(talkBean);
			
			GameObject objRole = SceneTalkManager.instance.findRoleByID(talkBean.xml.roleID);
			if (objRole == null) {
				return;
			}

            #region 播放动作
            if (talkBean.xml.aniName != string.Empty)
            {
                Animation ani = objRole.GetComponent<Animation>();
                if (ani != null)
                {
                    AnimationClip clip = ani.GetClip(talkBean.xml.aniName);
                    if (clip != null)
                    {
                        ani.CrossFade(talkBean.xml.aniName);
                        //判断是否循环动作
                        if (talkBean.xml.aniLoop)
                        {
                            clip.wrapMode = WrapMode.Loop;
                        }
                        else
                        {
                            clip.wrapMode = WrapMode.Once;
                        }
                    }
                }
            }
			#endregion
		}
		
		/// <summary>
		/// Turns the role to face the role named by turnToRoleID, rotating only about Y. An empty
		/// turnToRoleID or a missing target leaves the rotation unchanged.
		/// </summary>
		public static void startRotation(SceneTalkBean talkBean)
		{
			if (talkBean == null) {
				return;
			}
			
			talkBean.startTime = Time.time;
			if (talkBean.xml.waitTime == 0) {
	            talkBean.complete = true;
			}
            startCommonTalkTask(talkBean);
			
			GameObject objRole = SceneTalkManager.instance.findRoleByID(talkBean.xml.roleID);
			if (objRole == null) {
				return;
			}

			Vector3 targetPos = Vector3.zero;
			if (talkBean.xml.turnToRoleID != string.Empty) {
				GameObject turntoRole = SceneTalkManager.instance.findRoleByID(talkBean.xml.turnToRoleID);
				if (turntoRole == null) {
					return ;
				}
				targetPos = turntoRole.transform.position;
				// The target's height is replaced with the role's own height so LookAt stays
				// level. For example, a role at y 0.5 facing a target at (4, 2, 3) looks at (4,
				// 0.5, 3).
				targetPos.y = objRole.transform.position.y;
				objRole.transform.LookAt(targetPos);
			}
		}
		
		/// <summary>
		/// Spawns a role from createRoleLibPath at the position of the role named
		/// createRolePosTargetID and registers it as createRoleID. If the target is missing or the
		/// spawn fails, the step completes at once whatever waitTime is. The new role gets a
		/// controller, a LocalPlayerImp set up with createRoleHP, and that HP as its maximum.
		/// </summary>
		public static void startCreateRole(SceneTalkBean talkBean)
		{
			if (talkBean == null) {
				return;
			}
			
			talkBean.startTime = Time.time;
			startCommonTalkTask(talkBean);
			
			// The position target is checked before spawning, so a missing target never leaves a
			// new role at the default spot.
			GameObject createPosTargetGo = SceneTalkManager.instance.findRoleByID(talkBean.xml.createRolePosTargetID);
			if (createPosTargetGo == null) {
	            talkBean.complete = true;
				Debug.Log("No find Target RoleID:" + talkBean.xml.createRolePosTargetID);
				return;
			}
			
			GameObject crossOBject = createRole(talkBean.xml.createRoleLibPath, talkBean.xml.createRoleID);
			if (crossOBject == null) {
	            talkBean.complete = true;
				return;
			}

			// createRole always adds a SceneTalkID and registers the role as MainRole, so the role
			// is re-registered as createRoleID here.
			SceneTalkID sceneTalkID = crossOBject.GetComponent<SceneTalkID>();
			sceneTalkID.removeRole(); 
			sceneTalkID.RoleID = talkBean.xml.createRoleID;
			sceneTalkID.addRole();

            Debug.Log("createRoleXMLCharID:" + talkBean.xml.createRoleXMLCharID);
			// The gun comes from stored character createRoleXMLCharID, read at index ID - 1.
			CharacterStoreData charData = PlayerStoreData.Instance.charData[talkBean.xml.createRoleXMLCharID - 1];
            int gunID = charData.outfit.currentGunID;
            Debug.Log("currentGunID:" + gunID);
            WeaponData gunData = StaticGameData.GetWeaponData(gunID);
            CharacterModelManager.ChangeSameTypeGun(crossOBject, gunData);

			SinglePlayerController singlePlayerController = crossOBject.GetComponent<SinglePlayerController>();
			if(singlePlayerController == null)
			{
				singlePlayerController = crossOBject.AddComponent<SinglePlayerController>();
			}
			singlePlayerController.isMain = false;
			singlePlayerController.enableAutoMoveFaceDir = false;

            SceneTalkXMLBean xmlData = talkBean.xml;
            LocalPlayerImp playerImp = crossOBject.AddComponent<LocalPlayerImp>();
            playerImp.InitPlayer(PlayerStoreData.Instance.GetGamingCharData(xmlData.createRoleID, xmlData.createRoleXMLCharID
			, 1, gunID, xmlData.createRoleHP), false, false);
			
			singlePlayerController.SetUse(playerImp);

			CharacterStatus cs = crossOBject.GetComponent<CharacterStatus>();
			cs.SetMaxHP(xmlData.createRoleHP);
			Debug.Log("createRoleHP:" + xmlData.createRoleHP
					  + " CurrentHp:" + cs.CurrentHp + " MaxHp:" + cs.MaxHp);
			// The role is positioned only after all setup, because createRole left it at (0, 0.5,
			// 0).
			crossOBject.transform.position = createPosTargetGo.transform.position;

			// On any map listed in CreateDeadHelpMapIDs (here only 902), the new role is frozen
			// and put into its dying state. Its physics, collider, movement motor, shooting,
			// skills and firing are turned off, and the dying animation starts.
			for (int i = 0; i < CreateDeadHelpMapIDs.Length; ++i) {
				 if (CommonFunction.currentMapID == CreateDeadHelpMapIDs[i])
				 {
					crossOBject.rigidbody.isKinematic = true;
					crossOBject.collider.enabled = false;
					crossOBject.GetComponent<PlayerMovementMoter>().IsActive = false;
					crossOBject.GetComponent<Weapon>().OnStopShooting();
					crossOBject.GetComponent<SpecialSkillsController>().enabled = false;
					crossOBject.GetComponent<SinglePlayerController>().fire = false;
					crossOBject.GetComponent<PlayerAnimation>().OnStartDying();
				 }
			}
			// Completion for waitTime 0 is set only here. The early returns above therefore
			// complete the step regardless of waitTime.
			if (talkBean.xml.waitTime == 0) {
	            talkBean.complete = true;
			}
		}
		
		/// <summary>
		/// Only records the destination, the position of the role named moveTargetID, on the bean;
		/// no movement starts here. The step is marked complete only when that target is missing
		/// and waitTime is 0. A found target with waitTime 0 leaves complete unset.
		/// </summary>
		public static void startMove(SceneTalkBean talkBean)
		{
			if (talkBean == null) {
				return;
			}
			
			talkBean.startTime = Time.time;
            startCommonTalkTask(talkBean);
			
			GameObject moveTargetGo = SceneTalkManager.instance.findRoleByID(talkBean.xml.moveTargetID);
			if (moveTargetGo == null) {
				if (talkBean.xml.waitTime == 0) {
		            talkBean.complete = true;
				}
				return;
			}
			talkBean.moveTargetPosition = moveTargetGo.transform.position;
		}
		
		/// <summary>
		/// Moves the role named roleID straight to the position of the role named setPosTargetID. A
		/// missing target completes the step regardless of waitTime. A role that is its own target
		/// is left where it is.
		/// </summary>
		public static void startSetPosition(SceneTalkBean talkBean)
		{
			if (talkBean == null) {
				return;
			}
			
			talkBean.startTime = Time.time;
			startCommonTalkTask(talkBean);
			if (talkBean.xml.waitTime == 0) {
	            talkBean.complete = true;
			}
			
			GameObject setPosTargetGo = SceneTalkManager.instance.findRoleByID(talkBean.xml.setPosTargetID);
			if (setPosTargetGo == null) {
	            talkBean.complete = true;
				Debug.Log("No find Target RoleID:" + talkBean.xml.setPosTargetID);
				return;
			}
			
			GameObject setPosRoleGo = SceneTalkManager.instance.findRoleByID(talkBean.xml.roleID);
			if (setPosRoleGo != null && setPosRoleGo != setPosTargetGo) {
				Vector3 pos = setPosTargetGo.transform.position;
                // Negative heights are raised to 0.1. For example, a target at (3, -1, 4) puts the
                // role at (3, 0.1, 4).
                if (pos.y < 0)
                {
                    pos.y = 0.1f;
                }
				setPosRoleGo.transform.position = pos;
			}
		}
		
		/// <summary>
		/// Hides the 2D talk UI after the shared effect and sound step.
		/// </summary>
		public static void startClose2DTalkUI(SceneTalkBean talkBean)
		{
			if (talkBean == null) {
				return;
			}
			
			talkBean.startTime = Time.time;
			startCommonTalkTask(talkBean);
			if (talkBean.xml.waitTime == 0) {
	            talkBean.complete = true;
			}
            SceneTalkManager.instance.hide2DTalkUI();
		}
		
		/// <summary>
		/// 3D talk lines are shown as chat clouds, so this step calls closeAllChatCloud instead of
		/// freeing one role's cloud.
		/// </summary>
		public static void startClose3DTalkUI(SceneTalkBean talkBean)
		{
			if (talkBean == null) {
				return;
			}
			
			talkBean.startTime = Time.time;
			startCommonTalkTask(talkBean);
			if (talkBean.xml.waitTime == 0) {
	            talkBean.complete = true;
			}
            ChatCloudEffectPlayer.closeAllChatCloud();
		}
		
		/// <summary>
		/// Takes the zombie named roleID, stops it moving, re-registers it as FindZombieNewID and
		/// moves it to the role named FindZombieTargetID. If either lookup fails, the zombie is
		/// left untouched. allZombieRefreshTarget later sets canMove back to true.
		/// </summary>
		public static void startOnCreateZombie(SceneTalkBean talkBean)
		{
			if (talkBean == null) {
				return;
			}
			
			talkBean.startTime = Time.time;
			startCommonTalkTask(talkBean);
			if (talkBean.xml.waitTime == 0) {
	            talkBean.complete = true;
			}
			
			GameObject zombieGo = SceneTalkManager.instance.findRoleByID(talkBean.xml.roleID);
			if (zombieGo == null) {
				Debug.Log("startOnCreateZombie zombieGo is null, roleID:" + talkBean.xml.roleID);
				return;
			}
			GameObject targetGo = SceneTalkManager.instance.findRoleByID(talkBean.xml.FindZombieTargetID);
			if (targetGo == null) {
				Debug.Log("startOnCreateZombie targetGo is null, TargetID:" + talkBean.xml.FindZombieTargetID);
				return;
			}
			
			SceneTalkID zombieID = zombieGo.GetComponent<SceneTalkID>();
			zombieID.canMove = false;
			zombieID.removeRole();
			zombieID.RoleID = talkBean.xml.FindZombieNewID;
			zombieID.addRole();
			zombieID.gameObject.transform.position = targetGo.transform.position;
		}
		
		/// <summary>
		/// Sets the role's tag to xml.changeTag. If there is a spawn manager, it is then asked to
		/// refresh its players.
		/// </summary>
		public static void startChageRoleTag(SceneTalkBean talkBean)
		{
			if (talkBean == null) {
				return;
			}
			
			talkBean.startTime = Time.time;
			startCommonTalkTask(talkBean);
			if (talkBean.xml.waitTime == 0) {
	            talkBean.complete = true;
			}
			
			GameObject roleGo = SceneTalkManager.instance.findRoleByID(talkBean.xml.roleID);
			if (roleGo == null) {
				Debug.Log("startChageRoleTag roleGo is null, roleID:" + talkBean.xml.roleID);
				return;
			}
			roleGo.tag = talkBean.xml.changeTag;
			if (SceneTalkManager.instance.spawnManager != null) {
				SceneTalkManager.instance.spawnManager.refreshPlayers();
			}
		}
		
		/// <summary>
		/// Makes the role named roleID follow the role named followID. Physics is turned back on,
		/// and the controller is set to face its move direction. SpecialSkillsController and
		/// NpcFollowAI are added when missing, and the AI is stored on the role's SceneTalkID. If
		/// either lookup fails, the method stops before any change, but waitTime 0 still completes
		/// the step.
		/// </summary>
		public static void startFollowStart(SceneTalkBean talkBean)
		{
			if (talkBean == null) {
				return;
			}
			
			talkBean.startTime = Time.time;
			startCommonTalkTask(talkBean);
            if (talkBean.xml.waitTime == 0) {
	            talkBean.complete = true;
            }
			
			//follower 
			GameObject roleGo = SceneTalkManager.instance.findRoleByID(talkBean.xml.roleID);
			if (roleGo == null) {
				Debug.Log("startFollowStart roleGo is null, roleID:" + talkBean.xml.roleID);
				return;
			}
			//set followed
			GameObject followedGo = SceneTalkManager.instance.findRoleByID(talkBean.xml.followID);
			if (followedGo == null) {
				Debug.Log("startFollowStart followTargetGo is null, followID:" + talkBean.xml.followID);
				return;
			}
			
			if(roleGo.rigidbody != null)
			{
				roleGo.rigidbody.isKinematic = false;
				roleGo.rigidbody.useGravity = true;
			}
			SinglePlayerController spc = roleGo.GetComponent<SinglePlayerController>();
			if(spc != null)
			{
				spc.enableAutoMoveFaceDir = true;
				spc.isMain = false;
			}
			
			SpecialSkillsController ssc = roleGo.GetComponent<SpecialSkillsController>();
			if (ssc == null) {
				ssc = roleGo.AddComponent<SpecialSkillsController>();
			}
			NpcFollowAI fAI = roleGo.GetComponent<NpcFollowAI>();
			if (fAI == null) {
				fAI = roleGo.AddComponent<NpcFollowAI>();
			}
			SceneTalkID talkID = roleGo.GetComponent<SceneTalkID>();
			if (talkID != null) {
				talkID.followAI = fAI;
			}
			CharacterStatus status = roleGo.GetComponent<CharacterStatus>();
			if (status != null) {
				status.showHealthBar();
			}
			
			// Looks up xml.followSkill by name. A match that has skill data adds the skill at
			// followSkillLevel, gives its ID and followSkillCDTime to the AI, and ends the scan.
			// For example, a name matching the third row gives skill ID 5011.
			if (talkBean.xml.followSkill != string.Empty ) {
				string skillName = string.Empty;
				int skillID = 0;
				// The Length of a 2D array counts every cell, so 10 / 2 = 5 rows are scanned.
				for (int i = 0, cnt = _followSkillArray.Length / 2; i < cnt; ++i) {
					skillName = _followSkillArray[i, 0];
					skillID = StringUtil.chgInt(_followSkillArray[i,1]);
					if (skillName == talkBean.xml.followSkill) {
						SkillData skillData = StaticGameData.GetSkillData(skillID);
						if (skillData != null) {
							// A level of 0 or less becomes 1, and that value is written back into
							// the xml bean.
							if (talkBean.xml.followSkillLevel <= 0) {
								talkBean.xml.followSkillLevel = 1;
							}
							ssc.AddSkill(skillData, talkBean.xml.followSkillLevel);
							fAI.skillCDTime = talkBean.xml.followSkillCDTime;
							fAI.skillID = skillID;
							Debug.Log("Add Skill To Follow Role : " + talkBean.xml.followSkill + " SkillID:" + skillID);
							break;
						}						
					}
				}
			}
			// The follow targets are set whether or not a skill was added, and then the AI starts.
			fAI.followRoleID = talkBean.xml.followID;
			fAI.followNearID = talkBean.xml.followNearID;
			fAI.startFollowAI();
		}
		
		/// <summary>
		/// Ends following for the role named roleID. Auto face direction is turned off, and the
		/// role's NpcFollowAI is stopped, being added first if it is absent.
		/// </summary>
		public static void startFollowStop(SceneTalkBean talkBean)
		{
			if (talkBean == null) {
				return;
			}
			
			talkBean.startTime = Time.time;
			startCommonTalkTask(talkBean);
			if (talkBean.xml.waitTime == 0) {
	            talkBean.complete = true;
			}
			
			GameObject roleGo = SceneTalkManager.instance.findRoleByID(talkBean.xml.roleID);
			if (roleGo == null) {
				Debug.Log("startFollowStart roleGo is null, roleID:" + talkBean.xml.roleID);
				return;
			}
			SinglePlayerController spc = roleGo.GetComponent<SinglePlayerController>();
			if(spc != null)
			{
				spc.enableAutoMoveFaceDir = false;
			}
			
			NpcFollowAI ai = roleGo.GetComponent<NpcFollowAI>();
			if (ai == null) {
				ai = roleGo.AddComponent<NpcFollowAI>();
			}
			ai.stopFollowAI();
		}

		/// <summary>
		/// Unregisters the role from the manager under roleID while the object is still valid, then
		/// destroys it. Object.Destroy takes effect at the end of the current frame.
		/// </summary>
		public static void startDestoryRole(SceneTalkBean talkBean)
		{
			if (talkBean == null) {
				return;
			}

			talkBean.startTime = Time.time;
			startCommonTalkTask(talkBean);
			if (talkBean.xml.waitTime == 0) {
				talkBean.complete = true;
			}

			GameObject roleGo = SceneTalkManager.instance.findRoleByID(talkBean.xml.roleID);
			if (roleGo == null) {
				Debug.Log("startFollowStart roleGo is null, roleID:" + talkBean.xml.roleID);
				return;
			}
			
			SceneTalkManager.instance.removeRole(talkBean.xml.roleID, roleGo);
			Object.Destroy(roleGo);
		}

		/// <summary>
		/// Shared first step of every start method. On the role named xml.roleID it spawns the
		/// effect from effectLibPath and plays the sound from soundLibPath. Nothing runs once the
		/// map is finished or when the role isn't found, and completion is never touched here.
		/// </summary>
		private static void startCommonTalkTask(SceneTalkBean talkBean)
		{
			if (talkBean == null) {
				return;
			}

			if (CommonFunction.IsMapFinished()) {
				return;
			}
			
			GameObject roleGo = SceneTalkManager.instance.findRoleByID(talkBean.xml.roleID);
			if (roleGo == null) {
				return;
			}
            #region 播放特效
            // An effect needs a non-empty path and a positive effectPlayTime. It spawns at the
            // role's position with no rotation and is kept on the bean only if it has a particle
            // system.
            if (talkBean.xml.effectLibPath != string.Empty && talkBean.xml.effectPlayTime > 0)
            {
                GameObject effectRes = SceneTools.LoadResources(talkBean.xml.effectLibPath) as GameObject;
                if (effectRes != null)
                {
                    GameObject effectGo = Object.Instantiate(effectRes, roleGo.transform.position, Quaternion.identity) as GameObject;
                    if (effectGo != null && effectGo.particleSystem != null)
                    {
                        effectGo.particleSystem.Play();
                        talkBean.effectGo = effectGo;
                    }
                }
            }
            #endregion
            #region 播放声音
            if (talkBean.xml.soundLibPath != string.Empty)
			{
				SoundManager.instance.play(talkBean.xml.soundLibPath, 1.0f);
			}
            #endregion
		}
		
		/// <summary>
		/// Shows the message as a chat cloud attached to roleGo and records it on the role's
		/// SceneTalkID. Any cloud already recorded there is freed first, so a role keeps at most
		/// one cloud. A null role or an empty message returns null.
		/// </summary>
		public static ChatCloudEffectPlayer playChatCloud(GameObject roleGo, string message)
		{
            if (roleGo == null || message == string.Empty)
            {
                return null;
            }
            Vector3 pos = roleGo.transform.position;
            ChatCloudEffectPlayer player = GameUtil.playChatCloudEffect(message, pos, roleGo.transform, 0.0f);
            SceneTalkID talkID = roleGo.GetComponent<SceneTalkID>();
            if (talkID != null)
            {
                if (talkID.chatCloudPlayer != null)
                {
                    talkID.chatCloudPlayer.free();
                    talkID.chatCloudPlayer = null;
                }
                talkID.chatCloudPlayer = player;
            }
            return player;
		}
		
		/// <summary>
		/// Parses "x,z" into a ground position with y 0; for example "12.5,-3" gives (12.5, 0, -3).
		/// Empty text or fewer than two parts gives Vector3.zero, and parts after the second are
		/// ignored.
		/// </summary>
		public static Vector3 getStringPosition(string strPos)
		{
			Vector3 pos = Vector3.zero;
			if (strPos == string.Empty) {
				return pos;
			}
			string[] posArray = strPos.Split(new char[]{','});
			if (posArray.Length < 2) {
				return pos;
			}
			pos.x = StringUtil.chgFloat(posArray[0]);
			pos.z = StringUtil.chgFloat(posArray[1]);
			return pos;
		}

		/// <summary>
		/// Steers roleGo along talkBean.path one node per call, with path[0] as the current node.
		/// An empty or null path, a null bean or a null role changes nothing.
		/// </summary>
		public static void setRunningDir(SceneTalkBean talkBean, GameObject roleGo, Vector3 targetPos)
		{
			if (talkBean == null || roleGo == null) {
				Debug.Log("talkBean is null, talkBean:" + talkBean + " roleGo:" + roleGo);
				return;
			}
			
			if (talkBean.path == null || talkBean.path.Count == 0) {
				Debug.Log("talkBean.path.Count == 0");
				return;
			}
			
			SceneTalkID talkID = roleGo.GetComponent<SceneTalkID>();
			float nodeDistance = 0.0f;
			Vector3 destPos = Vector3.zero;
			Vector3 dir = Vector3.zero;
			destPos = talkBean.path[0];
			// When path[0] differs from the recorded pathNodeDestPostion, a new node has started.
			// The squared distance to it and the role's current position become the baseline.
			if (!MathUtil.comparePosition(destPos, talkBean.pathNodeDestPostion))
			{
				nodeDistance = MathUtil.getDistanceSqr(destPos, roleGo.transform.position);
				talkBean.pathNodeDistance = nodeDistance;
				talkBean.pathNodeDestPostion = destPos;
				talkBean.pathNodeSrcPostion = roleGo.transform.position;
			}
			// A node counts as reached once the baseline minus the squared distance travelled from
			// the source is at most GameConstants.minDistance. For example, a node 10 units away
			// gives a baseline of 100; after 9.9 units curDis is 98.01, which leaves 1.99 to
			// compare.
			float curDis = MathUtil.getDistanceSqr(talkBean.pathNodeSrcPostion, roleGo.transform.position);
			// A source at exactly Vector3.zero counts as unset, so no node is removed against it.
			// After a removal, the next node gets its own baseline on the following call.
			if (!MathUtil.comparePosition(talkBean.pathNodeSrcPostion, Vector3.zero)
					&& talkBean.pathNodeDistance - curDis <= GameConstants.minDistance)
			{
				talkBean.path.RemoveAt(0);
				if (talkBean.path.Count == 0) {
					Debug.Log("talkBean.path.Count == 0");
					return;
				}
				destPos = talkBean.path[0];
				
			}
			// The direction is flattened to the role's height so the role only moves horizontally.
			// If the role already stands on the node, the motor is left as it was.
			destPos.y = roleGo.transform.position.y;
			dir = destPos - roleGo.transform.position;
			dir.Normalize();
			
			if (MathUtil.comparePosition(destPos, roleGo.transform.position)) {
				return ;
			}
			// The motor gets the same vector for moving and facing, so the role faces where it
			// runs.
			talkID.movementMoter.IsActive = true;
			talkID.movementMoter.MoveDir = dir;
			talkID.movementMoter.FaceDir = dir;
		}

        /// <summary>
        /// Zeroes the rigidbody velocity and the motor's move and face directions, leaving the
        /// motor active. Roles without a SceneTalkID are skipped.
        /// </summary>
        public static void stopRunning(GameObject roleGo)
        {
            if (roleGo == null)
            {
                return;
            }

            SceneTalkID talkID = roleGo.GetComponent<SceneTalkID>();
            if (talkID == null)
            {
                return;
            }

            if (roleGo.rigidbody != null)
            {
                roleGo.rigidbody.velocity = Vector3.zero;
            }
            talkID.movementMoter.IsActive = true;
            talkID.movementMoter.MoveDir = Vector3.zero;
            talkID.movementMoter.FaceDir = Vector3.zero;
        }
		
		/// <summary>
		/// Releases every object tagged Zombie. Each one with a SceneTalkID may move and attack
		/// again, caches its EnemyController if none is cached, and is switched to chasing.
		/// </summary>
		public static void allZombieRefreshTarget()
		{
			GameObject[] zombieGoArray = null;
			Debug.Log("allZombieRefreshTarget start");
			zombieGoArray = GameObject.FindGameObjectsWithTag("Zombie");
			SceneTalkID zsTalkID;
			GameObject zombieGo;
			AvaliableTarget avaliTar = new AvaliableTarget();
			for (int i = 0; i < zombieGoArray.Length; ++i) {
				zombieGo = zombieGoArray[i];
				if (zombieGo == null) {
					continue;
				}
				zsTalkID = zombieGo.GetComponent<SceneTalkID>();
				if (zsTalkID == null) {
					Debug.Log("sceneTalkID is null");
					continue;				
				}
				if (zsTalkID.enemyController == null) {
					zsTalkID.enemyController = zombieGo.GetComponent<EnemyController>();
				}
				zsTalkID.canMove = true;
				if (zsTalkID.canAttack == false) {
					zsTalkID.canAttack = true;
				}
				
				// A zombie without an EnemyController is skipped only after its canMove and
				// canAttack have been set.
				if (zsTalkID.enemyController == null) {
					Debug.Log("EnemyController is null");
					continue;
				}	
				zsTalkID.enemyController.SetState(ZombieState.Chasing);
			}
		}
	}
}
