/*
 * Holds the listeners for one named field and passes each dispatch to them with target, old and
 * new values.
 */
using UnityEngine;

namespace VelteLix{
	public class PropertyChange{
		public string field;
		public PropertyChange(string field){
			this.field = field;
		}
		public event PropertyChangePointer watcherEvent;
		public void dispatch(System.Object target, System.Object oldValue, System.Object newValue){
			if(watcherEvent!=null){
				watcherEvent(target,oldValue,newValue);
			}
		}
	}
}
