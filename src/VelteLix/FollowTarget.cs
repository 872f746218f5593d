using UnityEngine;

namespace VelteLix
{
	/// <summary>
	/// The point the city camera looks at. While following, it keeps at target (the main hero when
	/// no target is set) plus offset; stopped, it stays where the camera code puts it.
	/// </summary>
	public class FollowTarget : MonoBehaviour
	{
		public Transform target;
		public Vector3 offset = new Vector3(0, 1, 0);

		private bool _following;

		public void startFollow()
		{
			_following = true;
		}

		public void stopFollow()
		{
			_following = false;
		}

		void LateUpdate()
		{
			if (!_following)
			{
				return;
			}
			if (target == null)
			{
				GameObject player = CommonFunction.getMainPlayer();
				if (player == null)
				{
					return;
				}
				target = player.transform;
			}
			transform.position = target.position + offset;
		}
	}
}
