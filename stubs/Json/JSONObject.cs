// Stand-in for Boomlagoon JSON's JSONObject: a parsed JSON object. The game only imports its
// namespace (Boomlagoon.JSON) and calls nothing in it.
namespace Boomlagoon.JSON
{
	public class JSONObject
	{
	}
}
