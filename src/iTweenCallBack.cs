/*
 * Stores callbacks under string ids. callBackMethod invokes the callback for a given id with its
 * saved event, and an entry stays registered after firing until removeCallBack drops it.
 */
using UnityEngine;
using VelteLix;

[AddComponentMenu("Game/iTweenCallBack")]
public class iTweenCallBack : MonoBehaviour
{
	private HashMap _map = new HashMap();
	
	public void addCallBack(string id, VelteLix.Dispatcher.Method method, Events evt)
	{
		EventBean bean = new EventBean();
		bean.method = method;
		bean.events = evt;
		_map.put(id, bean);
	}
	
	public void callBackMethod(string id)
	{
		// Unknown or removed ids, and entries without a method, are ignored silently.
		EventBean bean = (EventBean)_map.get(id);
		if (bean == null)
			return;
		
		if (bean.method == null)
			return;
		
		bean.method(bean.events);
	}
	
	public void removeCallBack(string id)
	{
		_map.remove(id);
	}
}
