/*
 * Empty ProtoBuf-marked base type for protocol order beans.
 */
using UnityEngine;
using ProtoBuf;
using com.mirelin.gamelog;

namespace VelteLix{
	/**
	 * 协议基类
	 * @version 2.0
	 * @date 2011.11.6 
	 */
	[ProtoContract]
	public class OrderBeanInterface{
		public OrderBeanInterface(){
		}
	}
}
