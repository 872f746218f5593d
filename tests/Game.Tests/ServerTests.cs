using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using VelteLix;
using Xunit;

/// <summary>
/// The game's server, web server and time server as the game reaches them: the stand-in server on
/// 127.0.0.1, started on the test's data folder as the example starts it.
/// </summary>
public class ServerTests : IDisposable
{
    const string Camera = "UI Root/Camera/";
    /// <summary>
    /// Filled from whatever thread logs, so every read and write takes the lock.
    /// </summary>
    readonly List<string> log = new List<string>();

    public void Dispose()
    {
        // xUnit makes a new instance per test and disposes it after, so the server is stopped
        // after every test.
        GameServer.Stop();
    }

    /// <summary>The game on the hero select screen, with the server on the data folder.</summary>
    string StartWithServer(string data = null, bool server = true)
    {
        data = Game.Start(data);
        // The engine may log from socket threads; the lock keeps concurrent Adds apart.
        EngineHost.Log = line => { lock (log) log.Add(line); };
        // A connection from an earlier test is not reused.
        GameData.socket.close();
        GameServer.Stop();
        // With server false nothing listens on these ports, which leads the game into its error
        // paths.
        if (server)
            GameServer.Start(data, CsConst.INTERNET_SERVER_PORT, new Uri(ServerSetting.SceneURL).Port, CsConst.NTP_PORT);
        EngineHost.LoadScene("SelectHero");
        EngineHost.RunFrames(2);
        return data;
    }

    /// <summary>Runs frames until done holds: replies come in on the wall clock, not the frame clock.</summary>
    void FramesUntil(Func<bool> done)
    {
        Stopwatch clock = Stopwatch.StartNew();
        // Gives up after 10 seconds; the assert after the loop then fails with the filtered log as
        // its message.
        while (!done() && clock.ElapsedMilliseconds < 10000)
        {
            EngineHost.RunFrames(1);
            // The sleep gives the socket threads time between frames.
            Thread.Sleep(5);
        }
        lock (log)
            Assert.True(done(), string.Join("\n", log.Where(l => l.Contains("socket") || l.Contains("Exception"))));
    }

    static string Text(string path)
    {
        return Game.Label(Camera + path);
    }

    static void Upload(string device, string name, int score)
    {
        // The upload sends the device, name and score set on these shared objects at the moment of
        // the call, so they are set first.
        GameData.DeviceID = device;
        PlayerStoreData.Instance.nickName = name;
        RankListManager.instance.score = score;
        RankListManager.instance.uploadScoreToServer();
    }

    void OpenRanking(int rows)
    {
        Game.Click(Camera + "btnRank");
        // Waits for the row numbered rows - 1, e.g. RankingItem2 for three rows, which exists only
        // once the reply has arrived.
        FramesUntil(() => Game.Find(Camera + "RankingListView/UIGridRankItem/RankingItem" + (rows - 1)) != null);
    }

    [Fact]
    public void RankingShowsTheUploadedScoresBestFirst()
    {
        StartWithServer();
        Upload("dev-a", "Ann", 300);
        Upload("dev-b", "Bob", 900);
        Upload("dev-c", "Cid", 500);
        // A second, lower score from dev-c does not replace its 500: the list shows Cid 500.
        Upload("dev-c", "Cid", 100);
        // The view shows the rank and score of the device set when it opens: dev-a is third with
        // 300.
        GameData.DeviceID = "dev-a";
        OpenRanking(3);

        string[] rows = Enumerable.Range(0, 3).Select(i => Text("RankingListView/UIGridRankItem/RankingItem" + i + "/PlayerName")
            + " " + Text("RankingListView/UIGridRankItem/RankingItem" + i + "/KillPoint")).ToArray();
        Assert.Equal(new[] { "Bob 900", "Cid 500", "Ann 300" }, rows);
        Assert.Equal("3", Text("RankingListView/Lab_MyPanking_Num"));
        Assert.Equal("300", Text("RankingListView/Lab_ThisWeek_Num"));
    }

    [Fact]
    public void NicknameIsSavedAndATakenOneIsRefused()
    {
        StartWithServer();
        GameData.DeviceID = "dev-a";
        // Opens the name window directly, then types Z, E and D into the focused input, one key
        // per frame.
        GameData.eventHandleFunction.ShowPlayerName();
        EngineHost.RunFrames(2);
        Game.Click(Camera + "PlayerNameView/InPlayerName");
        foreach (string key in new[] { "Z", "E", "D" })
        {
            EngineHost.Key(key);
            EngineHost.RunFrames(1);
        }
        Game.Click(Camera + "PlayerNameView/ImgSure");
        // The name is stored only when the server answers, so the wait is on the wall clock.
        FramesUntil(() => PlayerStoreData.Instance.nickName == "ZED");

        // Another phone asks for the same name: the server's refusal shows in the window.
        PlayerStoreData.Instance.nickName = string.Empty;
        GameData.DeviceID = "dev-b";
        RankListManager.instance.playerName = "ZED";
        RankListManager.instance.setNickNameToServer();
        // The server refuses ZED for dev-b, and the refusal text fills LabError.
        FramesUntil(() => Game.Label(Camera + "PlayerNameView/LabError").Length > 0);
        Assert.Equal(string.Empty, PlayerStoreData.Instance.nickName);

        // The first phone gets its name back from the server.
        GameData.DeviceID = "dev-a";
        // Asks the server for the current device's name and stores the reply in nickName.
        CommonFunction.getUserNickName();
        FramesUntil(() => PlayerStoreData.Instance.nickName == "ZED");
    }

    [Fact]
    public void RankGiftIsGivenOnceForTheRank()
    {
        StartWithServer();
        Upload("dev-a", "Ann", 300);
        Upload("dev-b", "Bob", 900);
        GameData.DeviceID = "dev-b";
        int diamonds = PlayerStoreData.Instance.Diamond;
        OpenRanking(2);
        Game.Click(Camera + "RankingListView/btnRankGift");
        // dev-b is first, and the gift view shows the diamonds of the first RankGiftDatas entry.
        Assert.Equal(StaticGameData.RankGiftDatas[0].diamond.ToString(), Text("RankingListView/diamondLable"));
        Game.Click(Camera + "RankingListView/btnGift");
        FramesUntil(() => PlayerStoreData.Instance.Diamond == diamonds + StaticGameData.RankGiftDatas[0].diamond);
        // Once the gift is given its button is hidden, so it cannot be taken again.
        Assert.False(Game.Find(Camera + "RankingListView/btnGift").activeSelf);
    }

    [Fact]
    public void ScenePackagesAreDownloadedIntoTheDataFolder()
    {
        string data = StartWithServer();
        // Endless mode is set unlocked so btnEndLess leads to the download panel.
        PlayerStoreData.Instance.EndlessHasUnlock = true;
        int diamonds = PlayerStoreData.Instance.Diamond;
        Game.Click(Camera + "SelectHeroView/btnEndLess");
        Game.Click(Camera + "DownLoadTestPanel/loadBtn");
        // loadSceneFirstFlag is set once the downloads finish.
        FramesUntil(() => PlayerStoreData.Instance.loadSceneFirstFlag);

        // Each scene in downLoadSceneFirst is written under the data folder, in a folder named by
        // GameData.Version, as scene_ followed by the scene number and .unity.
        foreach (int scene in CsConst.downLoadSceneFirst)
            Assert.True(File.Exists(Path.Combine(data, GameData.Version, "scene_" + scene + ".unity")));
        // Finishing the download also gives DownloadDiamond diamonds.
        Assert.Equal(diamonds + GameConstants.DownloadDiamond, PlayerStoreData.Instance.Diamond);
    }

    [Fact]
    public void TheNetworkCheckReachesTheWebServerSoTheWheelIsOnlineAndGivesTheFreeDrawBackNextDay()
    {
        StartWithServer();
        // The check runs on its own; waiting for Available first lets the wheel scene open online.
        FramesUntil(() => CheckNetwork.Instance.Available);
        EngineHost.LoadScene("LuckyWheel");
        EngineHost.RunFrames(2);
        // Online, the warning panel shows the shop warning text in its head line and the free draw
        // line at the bottom.
        Assert.Equal(StaticGameScripts.GetSceneScript("LuckWheel").GetScript("WarningWords_01"), Text("HeadInfoPanel/BoutiqueWarn(Clone)/str_head"));
        Assert.Equal("今天有一次免费抽奖机会", Text("HeadInfoPanel/BoutiqueWarn(Clone)/str_bottom"));

        // The free draw is used; the player last signed in yesterday evening, so it is back today.
        Game.Click(Camera + "LuckWheel/btnPlay");
        // 120 frames let the spin finish and use up the free draw.
        EngineHost.RunFrames(120);
        Assert.Equal(0, Game.Find(Camera + "LuckWheel").GetComponent<BoutiqueSettlement>().settlement.FreeLotteryNumber);
        // Sets the last sign-in to 21:00 of the day before today, as DateTime.ToString writes it
        // in the current culture; reloading the wheel then gives one free draw again.
        PlayerStoreData.Instance.lastSignTime = DateTime.Now.Date.AddDays(-1).AddHours(21).ToString();
        EngineHost.LoadScene("LuckyWheel");
        EngineHost.RunFrames(2);
        Assert.Equal(1, Game.Find(Camera + "LuckWheel").GetComponent<BoutiqueSettlement>().settlement.FreeLotteryNumber);
    }

    [Fact]
    public void WithTheServersStoppedTheGameTakesItsErrorPaths()
    {
        StartWithServer(server: false);
        PlayerStoreData.Instance.EndlessHasUnlock = true;

        Game.Click(Camera + "btnRank");
        // With nothing listening, the connect fails and is logged, and the ranking grid gets no
        // rows.
        Assert.Contains(log, l => l.StartsWith("socket connect error"));
        Assert.Equal(0, Game.Find(Camera + "RankingListView/UIGridRankItem").transform.childCount);

        // A download tries three times, then tells the player there is no network.
        Game.Click(Camera + "SelectHeroView/btnEndLess");
        Game.Click(Camera + "DownLoadTestPanel/loadBtn");
        string noNet = StaticGameScripts.GetSceneScript("MainMenu").GetScript("installSceneNoNet");
        // Waits until the progress label shows the no-network text, which comes after the three
        // tries.
        FramesUntil(() => Text("DownLoadTestPanel/progressLabel") == noNet);
        Assert.False(PlayerStoreData.Instance.loadSceneFirstFlag);

        // The time comes from the phone's clock.
        DateTime now = NetTime.NTPTimeClient.GetInternetTime();
        Assert.Contains(log, l => l.StartsWith("NTP " + ServerSetting.Host + " failed"));
        Assert.True(Math.Abs((now - DateTime.Now).TotalSeconds) < 5);

        // The network check finds nothing: the lucky wheel says so.
        EngineHost.LoadScene("LuckyWheel");
        EngineHost.RunFrames(2);
        // With no server the check stays unavailable, and the wheel's panel shows the no-network
        // text.
        Assert.False(CheckNetwork.Instance.Available);
        Assert.Equal(StaticGameScripts.GetSceneScript("MainMenu").GetScript("NoNet"), Text("HeadInfoPanel/BoutiqueWarn(Clone)/netWorkStr"));
    }

    [Fact]
    public void TimeComesFromTheTimeServer()
    {
        StartWithServer();
        DateTime now = NetTime.NTPTimeClient.GetInternetTime();
        // No NTP line in the log means the time server answered.
        Assert.DoesNotContain(log, l => l.StartsWith("NTP"));
        Assert.True(Math.Abs((now - DateTime.Now).TotalSeconds) < 5);
    }

    [Fact]
    public void FramesAreLengthCommandIdAndBodyAndRepliesMayComeInPieces()
    {
        // No GameServer here: the test listens on the game's socket port itself and plays the
        // server.
        StartWithServer(server: false);
        TcpListener listener = new TcpListener(IPAddress.Loopback, CsConst.INTERNET_SERVER_PORT);
        listener.Start();
        try
        {
            GameData.DeviceID = "dev-a";
            CommonFunction.getUserNickName();
            using (TcpClient game = listener.AcceptTcpClient())
            {
                NetworkStream stream = game.GetStream();
                // A frame starts with 8 bytes: a big-endian length that counts the 4-byte command
                // ID plus the body, then the command ID itself, 1001 for this request.
                byte[] head = Read(stream, 8);
                int length = ReadInt(head, 0);
                Assert.Equal(1001, ReadInt(head, 4));
                // The rest of the frame, length - 4 bytes, is the protobuf body.
                NickNameGetSendBean request = ProtoBuf.Serializer.Deserialize<NickNameGetSendBean>(new MemoryStream(Read(stream, length - 4)));
                Assert.Equal("getUserNickName", request.cmd);
                Assert.Equal("dev-a", request.id);

                MemoryStream body = new MemoryStream();
                ProtoBuf.Serializer.Serialize(body, new GetNickNameRecvBean { cmd = "getUserNickName", success = "Y", nickName = "Ann" });
                // The reply frame has length 4 + body, command 1001, then the body; e.g. a 12-byte
                // body gives length 16 and a 20-byte frame.
                byte[] frame = new byte[8 + body.Length];
                WriteInt(frame, 0, 4 + (int)body.Length);
                WriteInt(frame, 4, 1001);
                body.ToArray().CopyTo(frame, 8);
                // Sends only 6 bytes, less than the 8-byte header; five frames later the name must
                // still be empty, so the game waits for the rest.
                stream.Write(frame, 0, 6);
                stream.Flush();
                for (int i = 0; i < 5; i++)
                {
                    Thread.Sleep(20);
                    EngineHost.RunFrames(1);
                }
                Assert.Equal(string.Empty, PlayerStoreData.Instance.nickName);
                // The remaining bytes complete the frame, and the name is then applied.
                stream.Write(frame, 6, frame.Length - 6);
                FramesUntil(() => PlayerStoreData.Instance.nickName == "Ann");

                // A score goes as a plain int in field 3.
                RankListManager.instance.score = 4321;
                RankListManager.instance.uploadScoreToServer();
                head = Read(stream, 8);
                // The score request goes under command 1003.
                Assert.Equal(1003, ReadInt(head, 4));
                Assert.Equal(4321, ProtoBuf.Serializer.Deserialize<ScoreOnly>(new MemoryStream(Read(stream, ReadInt(head, 0) - 4))).score);
            }
        }
        finally
        {
            listener.Stop();
        }
    }

    /// <summary>
    /// Reads only field 3 of the score request; protobuf skips the other fields.
    /// </summary>
    [ProtoBuf.ProtoContract]
    public class ScoreOnly
    {
        [ProtoBuf.ProtoMember(3)] public int score;
    }

    static byte[] Read(Stream stream, int length)
    {
        byte[] buffer = new byte[length];
        // Stream.Read may return fewer bytes than asked, so the loop reads until length bytes have
        // come; a 0 return, the end of the stream, fails the assert.
        for (int offset = 0, count; offset < length; offset += count)
            Assert.True((count = stream.Read(buffer, offset, length - offset)) > 0);
        return buffer;
    }

    static int ReadInt(byte[] b, int i)
    {
        // Big-endian: the bytes 00 00 03 E9 give 3 * 256 + 233 = 1001.
        return (b[i] << 24) | (b[i + 1] << 16) | (b[i + 2] << 8) | b[i + 3];
    }

    static void WriteInt(byte[] b, int i, int v)
    {
        // Writes the most significant byte first, the order ReadInt expects.
        b[i] = (byte)(v >> 24);
        b[i + 1] = (byte)(v >> 16);
        b[i + 2] = (byte)(v >> 8);
        b[i + 3] = (byte)v;
    }
}
