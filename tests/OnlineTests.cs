/*
 * Covers the online menu, room list and lobby, using Connect and Room as shared setup that
 * MatchTests also builds on. Connect saves a name if one is given, then connects from MultiScene;
 * Room has device 1 create a room with the given dropdown settings and device 2 join it from the
 * list. The tests then check room text, team counts, chat and the start rules on each device.
 */
using Xunit;

namespace Tests
{
	public class OnlineTests
	{
		/// <summary>The online menu on a device, connected and in the lobby.</summary>
		internal static void Connect(Play p, int device, string name)
		{
			p.Do("device " + device);
			// A null name skips saving, so the player shows up as a numbered Guest (O1).
			if (name != null) p.Do("type NameField " + name, "click NameField SaveName");
			p.Do("load MultiScene", "click PhotonManager SelectJapan", "wait 0.2");
		}

		/// <summary>Device 1 (Alice) makes room " Fun" with these settings; device 2 (Bob) joins it from the list.</summary>
		internal static Play Room(params string[] settings)
		{
			var p = new Play();
			Connect(p, 1, "Alice");
			// Settings are dropdown picks made on device 1 in the connected lobby, so they apply
			// to the room created next.
			p.Do(settings);
			p.Do("type RoomNameField Fun", "click PhotonManager CreateRoom", "wait 0.5");
			Connect(p, 2, "Bob");
			// A double tap: the second join is refused.
			p.Do("click RoomButton(Clone) Clicked", "click RoomButton(Clone) Clicked", "wait 0.5");
			return p;
		}

		[Fact]
		public void O1_Connect_NamedPlayerInLobby_ReconnectKeepsSettings()
		{
			var p = new Play();
			p.Do("device 1", "type NameField Alice", "click NameField SaveName", "load MultiScene");
			// Right after the region is chosen, the status text and bottom banner are shown; 0.2
			// seconds later the device is in the lobby and the status text is gone.
			string connecting = p.Do("click PhotonManager SelectJapan", "show");
			Assert.Contains("text StatusText: now Connecting...", connecting);
			Assert.Contains("ad banner Bottom shown", connecting);
			string lobby = p.Do("wait 0.2", "show");
			Assert.Contains("PhotonManager OnJoinedLobby", lobby);
			Assert.DoesNotContain("StatusText", lobby);
			Assert.Matches("gui Ping:[1-9][0-9]", lobby);
			// Selecting the region again after picking GameRule 1 must keep that pick, as the
			// room's DeathM text shows.
			p.Do("pick GameRule 1", "click PhotonManager SelectJapan", "wait 0.2", "click PhotonManager CreateRoom", "wait 0.5");
			string room = p.Do("show");
			Assert.Contains("GameRule:DeathM", room);
			Assert.Contains("text PlayerName: Alice", room);
			Connect(p, 2, null);
			Assert.Matches("text PlayerName: Guest[0-9]+", p.Do("click RoomButton(Clone) Clicked", "wait 0.5", "show"));
			p.NoException();
		}

		[Fact]
		public void O2_RoomSettings_FromTheDropdowns()
		{
			var p = new Play();
			Connect(p, 1, "Alice");
			Assert.DoesNotContain("dropdown StageSelect", p.Do("show"));
			p.Do("pick GameRule 2");
			Assert.DoesNotContain("ZombieStageSelect", p.Do("show"));
			// Picks as shown below: StageSelect 1 gives Restaurant, HowGame 4 gives 5Point and
			// HowPeople 1 gives 2vs2; with no name typed, the room is called NewRoom.
			p.Do("pick StageSelect 1", "pick HowGame 4", "pick HowPeople 1", "click PhotonManager CreateRoom", "wait 0.5");
			Assert.Contains("GameRule:PointM 5Point\nRoomName: NewRoom", p.Do("show").Replace("\r", ""));
			Assert.Contains("Stage:Restaurant\n2vs2", p.Do("show").Replace("\r", ""));
			p.NoException();
		}

		[Fact]
		public void O3_CreateRoom_NamedFromField_OpensLobby()
		{
			var p = new Play();
			Connect(p, 1, "Alice");
			p.Do("type RoomNameField Fun", "click PhotonManager CreateRoom", "wait 0.5");
			string screen = p.Do("show");
			Assert.Contains("scene Lobby", screen);
			Assert.Contains("RoomName: Fun", screen);
			Assert.Contains("PhotonManager OnJoinedRoom", p.Log);
			p.NoException();
		}

		[Fact]
		public void O4_RoomList_JoinOne_FullOrGoneFails()
		{
			var p = new Play();
			Connect(p, 1, "Alice");
			// HowPeople 0 caps the room at two players, and the default stage and rule appear in
			// the list as LostHospital and ZombieS.
			p.Do("pick HowPeople 0", "type RoomNameField Duo", "click PhotonManager CreateRoom", "wait 0.5");
			Connect(p, 2, "Bob");
			string list = p.Do("show");
			Assert.Contains("text RoomNameLabel:  Duo", list);
			Assert.Contains("text StageNameLabel: LostHospital", list);
			Assert.Contains("text PlayerNumLabel: 1/2", list);
			Assert.Contains("text GameRuleLabel: ZombieS", list);
			Connect(p, 3, "Carol");
			p.Do("device 2", "click RoomButton(Clone) Clicked", "wait 0.5");
			Assert.Contains("scene Lobby", p.Do("show"));
			Assert.Contains("text PlayerNumLabel: 2/2", p.Do("device 3", "show"));
			// The room is full, so Carol stays in MultiScene; a single OnJoinedLobby for device 3
			// shows she was not sent back through the lobby again.
			p.Do("click RoomButton(Clone) Clicked", "wait 0.5");
			Assert.Contains("scene MultiScene", p.Do("show"));
			Assert.Equal(1, Play.Count(p.Log, "\\[3\\] PhotonManager OnJoinedLobby"));
			p.NoException();
		}

		[Fact]
		public void O5_Back_DisconnectsAndOpensMenu()
		{
			var p = new Play();
			Connect(p, 1, "Alice");
			p.Do("click PhotonManager backMenu", "wait 0.1");
			string screen = p.Do("show");
			Assert.Contains("scene Menu", screen);
			Assert.DoesNotContain("Ping", screen);
			p.NoException();
		}

		[Fact]
		public void O6_LobbyMembers_TeamsChangeTeamLeave()
		{
			Play p = Room();
			p.Do("wait 4");
			string a = p.Do("device 1", "show");
			Assert.Contains("text TeamALabel: TeamA:1", a);
			Assert.Contains("text TeamBLabel: TeamB:1", a);
			Assert.Contains("text PlayerName: Bob", a);
			// Alice moves to TeamB, so Bob sees two players on TeamB.
			p.Do("click LobbyManger ChangeTeam", "wait 0.2");
			Assert.Contains("TeamB:2", p.Do("device 2", "show"));
			Connect(p, 3, "Carol");
			Assert.Contains("text PlayerNumLabel: 2/8", p.Do("show"));
			// Carol joins, leaves and joins again; the counts after that show she was counted only
			// once and Alice appears only once.
			p.Do("click RoomButton(Clone) Clicked", "wait 4.5", "click LobbyManger LeaveRoomButton", "wait 0.5");
			string back = p.Do("click RoomButton(Clone) Clicked", "wait 4.5", "show");
			Assert.Contains("text TeamALabel: TeamA:1", back);
			Assert.Contains("text TeamBLabel: TeamB:2", back);
			Assert.Equal(1, Play.Count(back, "text PlayerName: Alice"));
			// Bob leaving sends him back to MultiScene and removes his entry and his TeamB count
			// on Alice's device.
			p.Do("device 2", "click LobbyManger LeaveRoomButton", "wait 4.5");
			Assert.Contains("scene MultiScene", p.Do("show"));
			string left = p.Do("device 1", "show");
			Assert.DoesNotContain("LobbyPlayer Bob", left);
			Assert.Contains("TeamB:1", left);
			p.NoException();
			// Without a connection: LobbyInfo, WindowInRoom and RoomChatMod have no such check and
			// throw in their Start, as they would in Unity, so only the return to Menu is asserted.
			var offline = new Play();
			offline.Do("device 1", "load Lobby", "wait 0.1");
			Assert.Contains("scene Menu", offline.Do("show"));
		}

		[Fact]
		public void O7_RoomInfo_EditedForEveryDevice()
		{
			Play p = Room();
			p.Do("device 1", "click RoomInfoButton EnableRoomInfoWindow", "wait 0.1");
			// Every room setting is changed in the info window; closing it must update the room
			// text on both devices.
			p.Do("pick GameRule 0", "pick HowGame 1", "pick StageSelect 2", "pick HowPeople 0", "type RoomNameField Party");
			p.Do("click CloseRoomInfo WindowFalseFunc", "wait 0.2");
			foreach (int device in new[] { 1, 2 })
			{
				string screen = p.Do("device " + device, "show").Replace("\r", "");
				Assert.Contains("GameRule:PointM 2Point\nRoomName:Party\nStage:Picnic\n1vs1", screen);
			}
			p.NoException();
		}

		[Fact]
		public void O8_Chat_JoinedMessagesLeft()
		{
			Play p = Room();
			Assert.Contains("text Comment(Clone): BobisJoined", p.Do("device 1", "show"));
			// The first and third clicks come with an empty field; only one "Bob:hi" comment may
			// appear, and the field must be empty afterwards.
			p.Do("device 2", "click SendButton SendText", "type ChatField hi", "click SendButton SendText",
				"click SendButton SendText", "wait 0.1");
			Assert.Equal("", p.Do("show").Split("input ChatField: ")[1].Split('\n')[0].Trim());
			string a = p.Do("device 1", "show");
			Assert.Equal(1, Play.Count(a, "Bob:hi"));
			Assert.Equal(3, Play.Count(a, "text Comment"));
			p.Do("device 2", "click LobbyManger LeaveRoomButton", "wait 0.2");
			Assert.Contains("text Comment(Clone): BobisLeft", p.Do("device 1", "show"));
			// After 15 seconds all chat comments have gone from Alice's screen.
			p.Do("wait 15");
			Assert.DoesNotContain("Comment", p.Do("show"));
			p.NoException();
		}
	
		[Fact]
		public void O9_StartTheMatch_MasterOnlyWithBothTeams()
		{
			Play p = Room();
			p.Do("wait 4");
			Assert.Contains("StartButton is not interactable", p.Do("device 2", "click StartButton CountReady"));
			// With both players on TeamB, the start is refused and both devices get the
			// LackOfHuman error.
			p.Do("device 1", "click LobbyManger ChangeTeam", "wait 0.2", "click StartButton CountReady", "wait 0.1");
			Assert.Contains("text Comment(Clone): Error:LackOfHuman", p.Do("show"));
			Assert.Contains("text Comment(Clone): Error:LackOfHuman", p.Do("device 2", "show"));
			// Moving Alice back starts the countdown, which device 2 also sees: 3, then 2 a second
			// later.
			p.Do("device 1", "click LobbyManger ChangeTeam", "wait 0.2", "click StartButton CountReady", "wait 0.1");
			Assert.Contains("text Comment(Clone): 3", p.Do("device 2", "show"));
			Assert.Contains("text Comment(Clone): 2", p.Do("wait 1", "show"));
			p.Do("wait 2.5");
			foreach (int device in new[] { 1, 2 })
			{
				Assert.Contains("scene multiMain", p.Do("device " + device, "show"));
				Assert.Equal(3, Play.Count(p.Log, "\\[" + device + "\\] sound Count"));
				Assert.Contains("[" + device + "] sound Start", p.Log);
			}
			Connect(p, 3, "Carol");
			// Carol joins while the match is under way and lands straight in multiMain, without
			// PlayerInfo or the top banner.
			p.Do("click RoomButton(Clone) Clicked", "wait 0.5");
			string carol = p.Do("show");
			Assert.Contains("scene multiMain", carol);
			Assert.DoesNotContain("PlayerInfo", carol);
			Assert.DoesNotContain("ad banner Top", carol);
			p.NoException();
		}
	}
}
