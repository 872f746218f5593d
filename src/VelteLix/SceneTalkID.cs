using UnityEngine;

namespace VelteLix
{
	/// <summary>
	/// Names a role (hero, zombie or a marker placed in the scene) so scene talk steps can find it
	/// by RoleID, and lets the steps stop it moving or attacking. An empty RoleID is not
	/// registered.
	/// </summary>
	public class SceneTalkID : MonoBehaviour
	{
		public string RoleID = string.Empty;
		public bool canMove = true;
		public bool canAttack = true;
		[HideInInspector]
		public string createRoleLibraryPath = string.Empty;
		[HideInInspector]
		public ChatCloudEffectPlayer chatCloudPlayer;
		[HideInInspector]
		public EnemyController enemyController;
		[HideInInspector]
		public NpcFollowAI followAI;
		[HideInInspector]
		public PlayerMovementMoter movementMoter;
		[HideInInspector]
		public SinglePlayerController playerController;

		void Awake()
		{
			movementMoter = GetComponent<PlayerMovementMoter>();
			enemyController = GetComponent<EnemyController>();
		}

		void OnEnable()
		{
			addRole();
		}

		void OnDisable()
		{
			removeRole();
		}

		public void addRole()
		{
			SceneTalkManager.instance.addRole(RoleID, gameObject);
		}

		public void removeRole()
		{
			SceneTalkManager.instance.removeRole(RoleID, gameObject);
		}
	}
}
