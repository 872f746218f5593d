// Stand-in for the game's servers, all on 127.0.0.1 in this process:
// - the game server (nicknames, score ranking, rank gifts): TCP, each message both ways one frame of a
//   4-byte big-endian length of what follows, a 4-byte big-endian command id (the id of the game's
//   order table row; a reply carries its request's id) and a protobuf body in the fields of the
//   game's beans; what it is sent it keeps in server.xml in the folder given to Start;
// - the web server of the scene packages: HTTP GET of the files under the www folder beside this
//   assembly (/apk/<Version>/scene_N.unity), a folder answering with the names in it;
// - the time server: NTP over UDP, answering with this machine's clock.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Xml.Linq;
using System.Xml.Serialization;
using ProtoBuf;

public static class GameServer
{
	// Command ids of the game's order table.
	const int GetNickName = 1001, SetNickName = 1002, UploadScore = 1003, QueryRank = 1004, FightRank = 1005, RankGift = 1006;
	// Rows a rank list holds at most (the rank gift table has as many).
	const int RankRows = 20;

	static readonly object _lock = new object();
	static string _storePath;
	static List<Player> _players = new List<Player>();
	static TcpListener _game;
	static List<TcpClient> _clients = new List<TcpClient>();
	static HttpListener _web;
	static UdpClient _time;

	static readonly string WebRoot = Path.Combine(AppContext.BaseDirectory, "www");

	// Starts the three servers; one whose port is taken is left out (logged). Data kept in folder.
	public static void Start(string folder, int gamePort, int webPort, int timePort)
	{
		Stop();
		_storePath = Path.Combine(folder, "server.xml");
		_players = new List<Player>();
		if (File.Exists(_storePath))
			using (FileStream file = File.OpenRead(_storePath))
				_players = (List<Player>)new XmlSerializer(typeof(List<Player>)).Deserialize(file);
		try
		{
			TcpListener game = _game = new TcpListener(IPAddress.Loopback, gamePort);
			game.Start();
			Run(() => AcceptLoop(game));
		}
		catch (Exception e)
		{
			_game = null;
			Console.WriteLine("stand-in game server not started: " + e.Message);
		}
		try
		{
			HttpListener web = _web = new HttpListener();
			web.Prefixes.Add("http://127.0.0.1:" + webPort + "/");
			web.Start();
			Run(() => WebLoop(web));
		}
		catch (Exception e)
		{
			_web = null;
			Console.WriteLine("stand-in web server not started: " + e.Message);
		}
		try
		{
			UdpClient time = _time = new UdpClient(new IPEndPoint(IPAddress.Loopback, timePort));
			Run(() => TimeLoop(time));
		}
		catch (Exception e)
		{
			_time = null;
			Console.WriteLine("stand-in time server not started: " + e.Message);
		}
	}

	// Stops the servers and drops the connections the game server holds.
	public static void Stop()
	{
		if (_game != null)
			_game.Stop();
		lock (_clients)
		{
			foreach (TcpClient client in _clients)
				client.Close();
			_clients.Clear();
		}
		if (_web != null)
			_web.Close();
		if (_time != null)
			_time.Close();
		_game = null;
		_web = null;
		_time = null;
	}

	static void Run(ThreadStart loop)
	{
		new Thread(loop) { IsBackground = true }.Start();
	}

	// ---- game server ----

	static void AcceptLoop(TcpListener listener)
	{
		try
		{
			while (true)
			{
				TcpClient client = listener.AcceptTcpClient();
				lock (_clients)
					_clients.Add(client);
				Run(() => ClientLoop(client));
			}
		}
		catch (Exception)
		{
			// Stopped.
		}
	}

	static void ClientLoop(TcpClient client)
	{
		using (client)
		{
			try
			{
				NetworkStream stream = client.GetStream();
				byte[] head = new byte[4];
				while (ReadFully(stream, head))
				{
					byte[] frame = new byte[ReadInt(head, 0)];
					if (frame.Length < 4 || !ReadFully(stream, frame))
						break;
					int id = ReadInt(frame, 0);
					object reply;
					using (MemoryStream body = new MemoryStream(frame, 4, frame.Length - 4))
						reply = Answer(id, body);
					if (reply != null)
						stream.Write(Frame(id, reply));
				}
			}
			catch (Exception)
			{
				// The connection broke or the server stopped.
			}
		}
	}

	// A frame: length of what follows, command id, the bean's protobuf body.
	static byte[] Frame(int id, object bean)
	{
		MemoryStream body = new MemoryStream();
		Serializer.NonGeneric.Serialize(body, bean);
		byte[] frame = new byte[8 + body.Length];
		WriteInt(frame, 0, 4 + (int)body.Length);
		WriteInt(frame, 4, id);
		body.ToArray().CopyTo(frame, 8);
		return frame;
	}

	static bool ReadFully(Stream stream, byte[] buffer)
	{
		for (int offset = 0, count; offset < buffer.Length; offset += count)
			if ((count = stream.Read(buffer, offset, buffer.Length - offset)) <= 0)
				return false;
		return true;
	}

	static int ReadInt(byte[] buffer, int offset)
	{
		return (buffer[offset] << 24) | (buffer[offset + 1] << 16) | (buffer[offset + 2] << 8) | buffer[offset + 3];
	}

	static void WriteInt(byte[] buffer, int offset, int value)
	{
		buffer[offset] = (byte)(value >> 24);
		buffer[offset + 1] = (byte)(value >> 16);
		buffer[offset + 2] = (byte)(value >> 8);
		buffer[offset + 3] = (byte)value;
	}

	// The reply to one request, from what is stored; null for a command it does not know.
	static object Answer(int id, Stream body)
	{
		lock (_lock)
		{
			switch (id)
			{
				case GetNickName:
				{
					DeviceRequest request = Serializer.Deserialize<DeviceRequest>(body);
					Player player = Find(request.deviceID);
					if (player == null || string.IsNullOrEmpty(player.NickName))
						return new NickNameReply { cmd = request.cmd, success = "N", error = "no nickname" };
					return new NickNameReply { cmd = request.cmd, success = "Y", nickName = player.NickName };
				}
				case SetNickName:
				{
					NickNameRequest request = Serializer.Deserialize<NickNameRequest>(body);
					if (_players.Any(p => p.NickName == request.name && p.DeviceID != request.id))
						return new NickNameSaveReply { cmd = request.cmd, success = "N", error = "昵称已被使用", id = request.id };
					Get(request.id).NickName = request.name;
					Save();
					return new NickNameSaveReply { cmd = request.cmd, success = "Y", id = request.id, nickName = request.name };
				}
				case UploadScore:
				{
					ScoreRequest request = Serializer.Deserialize<ScoreRequest>(body);
					Player player = Get(request.deviceId);
					if (string.IsNullOrEmpty(player.NickName))
						player.NickName = request.name;
					bool record = !player.Ranked || request.score > player.Score;
					if (record)
						player.Score = request.score;
					player.Ranked = true;
					Save();
					return new ScoreReply { cmd = request.cmd, success = "Y", highScore = player.Score, currentScore = request.score, isRecord = record ? "Y" : "N" };
				}
				case QueryRank:
				{
					DeviceRequest request = Serializer.Deserialize<DeviceRequest>(body);
					List<Player> ranking = Ranking();
					Player player = Find(request.deviceID);
					int rank = ranking.IndexOf(player) + 1;
					RankReply reply = new RankReply { cmd = request.cmd, success = "Y", isRankUp = rank > 0 ? "Y" : "N", rank = rank };
					reply.scoreRankList = ranking.Take(RankRows).Select(p => new RankRow { deviceID = p.DeviceID, nickName = p.NickName, score = p.Score }).ToList();
					reply.nickName = player != null ? player.NickName : null;
					reply.score = rank > 0 ? player.Score : 0;
					// The gift goes with a place among the first RankRows; "N" = not taken yet.
					reply.rankLastWeek = rank <= RankRows ? rank : 0;
					reply.isGetGift = reply.rankLastWeek > 0 && !player.GiftTaken ? "N" : "Y";
					return reply;
				}
				case FightRank:
				{
					CmdRequest request = Serializer.Deserialize<CmdRequest>(body);
					FightReply reply = new FightReply { cmd = request.cmd, success = "Y" };
					reply.fightRankList = Ranking().Take(RankRows).Select(p => new FightRow { fighting = p.Score, uid = p.DeviceID, nickName = p.NickName }).ToList();
					return reply;
				}
				case RankGift:
				{
					DeviceRequest request = Serializer.Deserialize<DeviceRequest>(body);
					Player player = Find(request.deviceID);
					int rank = Ranking().IndexOf(player) + 1;
					if (rank <= 0 || rank > RankRows)
						return new GiftReply { cmd = request.cmd, success = "N", error = "no rank" };
					GiftReply reply = new GiftReply { cmd = request.cmd, success = "Y", isGetGift = player.GiftTaken ? "Y" : "N" };
					if (!player.GiftTaken)
						reply.diamondCount = GiftDiamonds(rank);
					player.GiftTaken = true;
					Save();
					return reply;
				}
			}
			return null;
		}
	}

	// Players with a score, best first; equal scores keep the order they came in.
	static List<Player> Ranking()
	{
		return _players.Where(p => p.Ranked).OrderByDescending(p => p.Score).ToList();
	}

	static Player Find(string deviceID)
	{
		return _players.FirstOrDefault(p => p.DeviceID == deviceID);
	}

	static Player Get(string deviceID)
	{
		Player player = Find(deviceID);
		if (player == null)
		{
			player = new Player { DeviceID = deviceID };
			_players.Add(player);
		}
		return player;
	}

	static void Save()
	{
		using (FileStream file = File.Create(_storePath))
			new XmlSerializer(typeof(List<Player>)).Serialize(file, _players);
	}

	// Diamonds for a place, from the game's rank gift table (RankGift rank= diamond=).
	static int GiftDiamonds(int rank)
	{
		XElement row = XDocument.Load(Path.Combine(UnityEngine.EngineHost.ResourcesPath, "RankGift.xml")).Root.Elements()
			.FirstOrDefault(e => (int)e.Attribute("rank") == rank);
		return row != null ? (int)row.Attribute("diamond") : 0;
	}

	public class Player
	{
		public string DeviceID;
		public string NickName;
		public bool Ranked;
		public int Score;
		public bool GiftTaken;
	}

	// ---- web server ----

	static void WebLoop(HttpListener listener)
	{
		try
		{
			while (true)
			{
				HttpListenerContext context = listener.GetContext();
				// "/apk//1.0.0/x" and "/apk/1.0.0/x" name the same file.
				string[] parts = context.Request.Url.AbsolutePath.Split('/', StringSplitOptions.RemoveEmptyEntries);
				string path = Path.Combine(WebRoot, Path.Combine(parts));
				byte[] bytes = null;
				if (!parts.Contains(".."))
				{
					if (File.Exists(path))
						bytes = File.ReadAllBytes(path);
					// A folder (the root that the network check asks) answers with the names in it, one a line.
					else if (Directory.Exists(path))
						bytes = Encoding.UTF8.GetBytes(string.Join("\n", Directory.GetFileSystemEntries(path).Select(Path.GetFileName)));
				}
				if (bytes == null)
					context.Response.StatusCode = 404;
				else
				{
					context.Response.ContentLength64 = bytes.Length;
					context.Response.OutputStream.Write(bytes);
				}
				context.Response.Close();
			}
		}
		catch (Exception)
		{
			// Stopped.
		}
	}

	// ---- time server ----

	static void TimeLoop(UdpClient udp)
	{
		try
		{
			while (true)
			{
				IPEndPoint client = new IPEndPoint(IPAddress.Any, 0);
				byte[] request = udp.Receive(ref client);
				byte[] answer = new byte[48];
				answer[0] = 0x1C; // no leap warning, version 3, server mode
				answer[1] = 1; // stratum: its own clock
				if (request.Length >= 48)
					Array.Copy(request, 40, answer, 24, 8); // the request's transmit time as origin
				double seconds = (DateTime.UtcNow - new DateTime(1900, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds;
				WriteInt(answer, 40, (int)(uint)seconds);
				WriteInt(answer, 44, (int)(uint)((seconds - Math.Floor(seconds)) * 4294967296.0));
				udp.Send(answer, answer.Length, client);
			}
		}
		catch (Exception)
		{
			// Stopped.
		}
	}

	// ---- message bodies, in the field numbers of the game's beans ----

	[ProtoContract]
	public class CmdRequest
	{
		[ProtoMember(1)] public string cmd;
	}

	// getUserNickName (id), qureyRankNew and getRankGift (deviceID): field 3.
	[ProtoContract]
	public class DeviceRequest
	{
		[ProtoMember(1)] public string cmd;
		[ProtoMember(3)] public string deviceID;
	}

	[ProtoContract]
	public class NickNameRequest
	{
		[ProtoMember(1)] public string cmd;
		[ProtoMember(3)] public string id;
		[ProtoMember(4)] public string name;
	}

	[ProtoContract]
	public class ScoreRequest
	{
		[ProtoMember(1)] public string cmd;
		[ProtoMember(3)] public int score;
		[ProtoMember(4)] public string name;
		[ProtoMember(5)] public string deviceId;
	}

	[ProtoContract]
	public class NickNameReply
	{
		[ProtoMember(1)] public string cmd;
		[ProtoMember(2)] public string success;
		[ProtoMember(3)] public string error;
		[ProtoMember(4)] public string nickName;
	}

	[ProtoContract]
	public class NickNameSaveReply
	{
		[ProtoMember(1)] public string cmd;
		[ProtoMember(2)] public string success;
		[ProtoMember(3)] public string error;
		[ProtoMember(4)] public string id;
		[ProtoMember(5)] public string nickName;
	}

	[ProtoContract]
	public class ScoreReply
	{
		[ProtoMember(1)] public string cmd;
		[ProtoMember(2)] public string success;
		[ProtoMember(4)] public int highScore;
		[ProtoMember(5)] public int currentScore;
		[ProtoMember(6)] public string isRecord;
	}

	[ProtoContract]
	public class RankRow
	{
		[ProtoMember(1)] public string deviceID;
		[ProtoMember(2)] public string nickName;
		[ProtoMember(3)] public int score;
	}

	[ProtoContract]
	public class RankReply
	{
		[ProtoMember(1)] public string cmd;
		[ProtoMember(2)] public string success;
		[ProtoMember(4)] public List<RankRow> scoreRankList;
		[ProtoMember(5)] public string nickName;
		[ProtoMember(6)] public int score;
		[ProtoMember(7)] public string isRankUp;
		[ProtoMember(8)] public int rank;
		[ProtoMember(9)] public string isGetGift;
		[ProtoMember(10)] public int rankLastWeek;
	}

	[ProtoContract]
	public class FightRow
	{
		[ProtoMember(1)] public int fighting;
		[ProtoMember(2)] public string uid;
		[ProtoMember(3)] public string nickName;
	}

	[ProtoContract]
	public class FightReply
	{
		[ProtoMember(1)] public string cmd;
		[ProtoMember(2)] public string success;
		[ProtoMember(4)] public List<FightRow> fightRankList;
	}

	[ProtoContract]
	public class GiftReply
	{
		[ProtoMember(1)] public string cmd;
		[ProtoMember(2)] public string success;
		[ProtoMember(3)] public string error;
		[ProtoMember(4)] public string isGetGift;
		[ProtoMember(5)] public int diamondCount;
	}
}
