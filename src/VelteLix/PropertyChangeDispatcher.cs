/*
 * Keeps one PropertyChange per field name, created on the first listener. firePropertyChanged
 * routes a change for that name to its listeners with target, old and new values; fields with no
 * entry are ignored.
 */
using UnityEngine;
using System.Collections.Generic;

namespace VelteLix{
	public class PropertyChangeDispatcher{
		public Dictionary<string,PropertyChange> watchers = new Dictionary<string, PropertyChange>();
		
		public void addPropertyChangeListener(string field, PropertyChangePointer watcher){
			PropertyChange pc = null;
			if(watchers.ContainsKey(field)){
				pc = watchers[field];
			}else{
				watchers[field] = pc = new PropertyChange(field);
			}
			pc.watcherEvent +=watcher;
		}
		
		/// <summary>
		/// Removing from an unknown field does nothing, and a field's entry stays even after its
		/// last listener is gone.
		/// </summary>
		public void removePropertyChangeListener(string field, PropertyChangePointer watcher){
			if(watchers.ContainsKey(field)){
				watchers[field].watcherEvent -= watcher;
			}
		}
		
		public void firePropertyChanged(object target, string field,System.Object oldValue,System.Object  newValue)
		{
			if(watchers.ContainsKey(field)){
				PropertyChange pc = watchers[field];
				pc.dispatch(target,oldValue,newValue);
			}
		}
        
		
	}
}
