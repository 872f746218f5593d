using UnityEngine;

/// <summary>
/// Display data for one tier entry in the tier bar.
/// </summary>
public class PrizeTemp {
	/// <summary>
		/// 数组id
		/// </summary>
		/// <returns>The identifier.</returns>
		public int ArrayId {get;set;}
		
		
		/// <summary>
		/// 领取状态
		/// </summary>
		/// <returns><c>true</c>, if state was gotten, <c>false</c> otherwise.</returns>
		public bool GetState{get;set;}
		/// <summary>
		/// 可以看到的文字
		/// </summary>
		/// <returns>The reveak string info.</returns>
		public string ReveakStrInfo {get;set;}
		
		/// <summary>
		/// The reveak icon.
		/// </summary>
		public Texture ReveakIcon{get;set;}
		
		/// <summary>
		/// The selection.
		/// </summary>
		public bool Selection{get;set;}
	
}
