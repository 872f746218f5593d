using UnityEngine;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using System.Xml.Serialization;
using AssemblyCSharp;
using com.mirelin.gamelog;

namespace VelteLix
{
	/// <summary>
	/// 游戏服务器连接: a TCP connection to CsConst.INTERNET_SERVER_IP:INTERNET_SERVER_PORT,
	/// opened on the first send. Every message, both ways, is one frame:
	/// 4-byte big-endian length of what follows, 4-byte big-endian command id, protobuf body.
	/// The command id is the id of the order table row (Resources/Order) whose name is the bean's
	/// cmd. A reply is read into that row's bean class and handed to its process class on the
	/// main thread, in the frame after it arrives.
	/// </summary>
	public class Sockets : EventDispatcher
	{
		private const int HeadLength = 4;
		/// <summary>
		/// Larger frames are taken as a broken stream and close the connection.
		/// </summary>
		private const int MaxFrameLength = 1024 * 1024;

		private TcpClient _client;
		private NetworkStream _stream;
		private Thread _readThread;
		private Queue<byte[]> _recvQueue = new Queue<byte[]>();
		private object _lock = new object();

		private Dictionary<string, OrderXMLBean> _orderByName;
		private Dictionary<int, OrderXMLBean> _orderById;
		private Dictionary<int, OrderInterface> _processMap = new Dictionary<int, OrderInterface>();
		/// <summary>
		/// Time each command was last sent, for sendCheckDelay.
		/// </summary>
		private Dictionary<string, float> _lastSendTime = new Dictionary<string, float>();

		/// <summary>
		/// Cleared by the reading thread when the server closes the connection.
		/// </summary>
		private volatile bool _reading;

		private bool connected
		{
			get { return _client != null && _client.Connected && _reading; }
		}

		/// <summary>
		/// Connects when not connected yet; false when the server cannot be reached within
		/// CsConst.CHECK_TIMEOUT seconds.
		/// </summary>
		private bool connect()
		{
			if (connected)
			{
				return true;
			}
			close();
			try
			{
				TcpClient client = new TcpClient();
				if (!client.ConnectAsync(CsConst.INTERNET_SERVER_IP, CsConst.INTERNET_SERVER_PORT).Wait(TimeSpan.FromSeconds(CsConst.CHECK_TIMEOUT)))
				{
					client.Close();
					Debug.Log("socket connect timeout: " + CsConst.INTERNET_SERVER_IP + ":" + CsConst.INTERNET_SERVER_PORT);
					return false;
				}
				_client = client;
				_stream = client.GetStream();
			}
			catch (Exception e)
			{
				Debug.Log("socket connect error: " + e.Message);
				close();
				return false;
			}
			_reading = true;
			_readThread = new Thread(readLoop);
			_readThread.IsBackground = true;
			_readThread.Start();
			addEventListener(Events.ENTER_FRAME, receiveTick);
			return true;
		}

		public void close()
		{
			removeEventListener(Events.ENTER_FRAME, receiveTick);
			if (_client != null)
			{
				_client.Close();
			}
			_client = null;
			_stream = null;
		}

		/// <summary>
		/// Sends a request bean; its cmd must be a name in the order table. A bean that cannot go
		/// (unknown cmd, no server) is logged and dropped.
		/// </summary>
		public void send(object orderBean)
		{
			sendOrder(orderBean);
		}

		private bool sendOrder(object orderBean)
		{
			if (orderBean == null)
			{
				return false;
			}
			string cmd = StringUtil.chgString(ClassUtil.getFieldValue(orderBean, IProtocolDefine.pf_cmd));
			OrderXMLBean order;
			if (!orderByName.TryGetValue(cmd, out order))
			{
				Debug.Log("socket send: no order named " + cmd);
				return false;
			}
			if (!connect())
			{
				return false;
			}
			MemoryStream body = new MemoryStream();
			ProtoBuf.Serializer.NonGeneric.Serialize(body, orderBean);
			byte[] frame = new byte[HeadLength * 2 + body.Length];
			writeInt(frame, 0, HeadLength + (int)body.Length);
			writeInt(frame, HeadLength, order.id);
			Array.Copy(body.ToArray(), 0, frame, HeadLength * 2, body.Length);
			try
			{
				_stream.Write(frame, 0, frame.Length);
				_lastSendTime[cmd] = Time.realtimeSinceStartup;
				return true;
			}
			catch (Exception e)
			{
				Debug.Log("socket send error: " + e.Message);
				close();
				return false;
			}
		}

		/// <summary>
		/// Sends map's "order" bean unless a bean with the same cmd went less than "delay" seconds
		/// ago; true when it was sent.
		/// </summary>
		public bool sendCheckDelay(HashMap map)
		{
			object orderBean = map.get("order");
			if (orderBean == null)
			{
				return false;
			}
			float delay = map.contains("delay") ? StringUtil.chgFloat(map.get("delay")) : 0f;
			string cmd = StringUtil.chgString(ClassUtil.getFieldValue(orderBean, IProtocolDefine.pf_cmd));
			float lastTime;
			if (_lastSendTime.TryGetValue(cmd, out lastTime) && Time.realtimeSinceStartup - lastTime < delay)
			{
				return false;
			}
			return sendOrder(orderBean);
		}

		/// <summary>
		/// Reads whole frames on the reading thread and queues them for the main thread.
		/// </summary>
		private void readLoop()
		{
			NetworkStream stream = _stream;
			byte[] head = new byte[HeadLength];
			try
			{
				while (true)
				{
					if (!readFully(stream, head, HeadLength))
					{
						break;
					}
					int length = readInt(head, 0);
					if (length < HeadLength || length > MaxFrameLength)
					{
						Debug.Log("socket frame length error: " + length);
						break;
					}
					byte[] frame = new byte[length];
					if (!readFully(stream, frame, length))
					{
						break;
					}
					lock (_lock)
					{
						_recvQueue.Enqueue(frame);
					}
				}
			}
			catch (Exception e)
			{
				Debug.Log("socket read error: " + e.Message);
			}
			// A connection closed by connect() for a newer one leaves the newer one's flag alone.
			if (_stream == stream)
			{
				_reading = false;
			}
		}

		private static bool readFully(NetworkStream stream, byte[] buffer, int length)
		{
			int offset = 0;
			while (offset < length)
			{
				int count = stream.Read(buffer, offset, length - offset);
				if (count <= 0)
				{
					return false;
				}
				offset += count;
			}
			return true;
		}

		/// <summary>
		/// Hands each reply that arrived to the process of its order, on the main thread.
		/// </summary>
		private void receiveTick(Events evt)
		{
			while (true)
			{
				byte[] frame;
				lock (_lock)
				{
					if (_recvQueue.Count == 0)
					{
						break;
					}
					frame = _recvQueue.Dequeue();
				}
				int id = readInt(frame, 0);
				OrderXMLBean order;
				if (!orderById.TryGetValue(id, out order))
				{
					Debug.Log("socket receive: no order with id " + id);
					continue;
				}
				object bean = ClassUtil.getClass(order.bean);
				OrderInterface process = processOf(order);
				if (bean == null || process == null)
				{
					Debug.Log("socket receive: order " + order.name + " has no bean or process class");
					continue;
				}
				using (MemoryStream body = new MemoryStream(frame, HeadLength, frame.Length - HeadLength))
				{
					bean = ProtoBuf.Serializer.NonGeneric.Deserialize(bean.GetType(), body);
				}
				process.execute(bean as OrderBeanInterface);
			}
			if (!connected)
			{
				close();
			}
		}

		private OrderInterface processOf(OrderXMLBean order)
		{
			OrderInterface process;
			if (!_processMap.TryGetValue(order.id, out process))
			{
				process = ClassUtil.getClass(order.process) as OrderInterface;
				_processMap[order.id] = process;
			}
			return process;
		}

		private Dictionary<string, OrderXMLBean> orderByName
		{
			get
			{
				loadOrders();
				return _orderByName;
			}
		}

		private Dictionary<int, OrderXMLBean> orderById
		{
			get
			{
				loadOrders();
				return _orderById;
			}
		}

		/// <summary>
		/// Reads the order table once: &lt;Orders&gt;&lt;OrderXMLBean&gt;&lt;id/&gt;&lt;name/&gt;... rows.
		/// </summary>
		private void loadOrders()
		{
			if (_orderByName != null)
			{
				return;
			}
			_orderByName = new Dictionary<string, OrderXMLBean>();
			_orderById = new Dictionary<int, OrderXMLBean>();
			TextAsset asset = SceneTools.LoadResources("Order", typeof(TextAsset)) as TextAsset;
			if (asset == null)
			{
				Debug.Log("Order table is missing");
				return;
			}
			XmlSerializer serializer = new XmlSerializer(typeof(List<OrderXMLBean>), new XmlRootAttribute("Orders"));
			List<OrderXMLBean> orders;
			using (StringReader reader = new StringReader(asset.text))
			{
				orders = (List<OrderXMLBean>)serializer.Deserialize(reader);
			}
			for (int i = 0; i < orders.Count; ++i)
			{
				_orderByName[orders[i].name] = orders[i];
				_orderById[orders[i].id] = orders[i];
			}
		}

		private static void writeInt(byte[] buffer, int offset, int value)
		{
			buffer[offset] = (byte)(value >> 24);
			buffer[offset + 1] = (byte)(value >> 16);
			buffer[offset + 2] = (byte)(value >> 8);
			buffer[offset + 3] = (byte)value;
		}

		private static int readInt(byte[] buffer, int offset)
		{
			return (buffer[offset] << 24) | (buffer[offset + 1] << 16) | (buffer[offset + 2] << 8) | buffer[offset + 3];
		}
	}
}
