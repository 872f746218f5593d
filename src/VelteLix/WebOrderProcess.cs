/*
 * Base web order handler; execute returns true by default, and send forwards non-null orders to
 * the GameData socket, read at each call.
 */
using UnityEngine;
using VelteLix;
using com.mirelin.gamelog;

namespace VelteLix{
	/**
	 * Web 指令处理类
	 * @version 2.0
	 * @date 2012.8.29
	 */
	public class WebOrderProcess:WebOrderInterface
	{
		public WebOrderProcess(){
		}
		/** 执行指令 */
		public virtual bool execute(System.Object order){
			return true;
		}
		/** 发送指令 */
		public virtual void send(System.Object order){
			if(order!=null){
				GameData.socket.send(order);
			}
		}
	}
}
