/*
 * A window wrapper for the achievement list item, initialised with no named child nodes.
 */
namespace VelteLix
{
	/// <summary>
	/// 成就列表item
	/// </summary>
	public class AchieveItem : NUIInterface
	{
        public AchieveItem()
		{
			_nodeNames = string.Empty;
			_windowName = "AchieveItem";
			init();
		}
	}
}
