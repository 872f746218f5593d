/*
 * Base server order handler that keeps the GameData socket taken at construction; execute returns
 * true by default, and send passes non-null objects to that socket.
 */
using UnityEngine;
using VelteLix;
using com.mirelin.gamelog;

namespace VelteLix{
	/**
	 * 服务器指令处理类
	 * @version 2.0 
	 * @date 2011.11.9
	 */
	public class ServerOrderProcess:OrderInterface{
		private Sockets _socket;
	    public ServerOrderProcess(){
			_socket = GameData.socket;
		}
		/**
		 * 执行指令
		 */
		public virtual bool execute(OrderBeanInterface orderBean){
			return true;
		}
		/**
		 * 返回socket指令
		 */
		public virtual void send(System.Object obj){
			if(obj!=null){
				_socket.send(obj);
			}
		}
		/** 获取 */
		public virtual Sockets socket{
			get{ return _socket;}
		}
	}
}
