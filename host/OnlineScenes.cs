/*
 * Builds the online menu, where the player picks a region and creates or lists rooms, and the
 * lobby of a room, with teams, room settings, chat and the loading panel. RegisterMore is reached
 * from Register; it registers these scenes and the LobbyPlayer prefab and then calls
 * RegisterMatch. Because the prefab is registered before any scene is built, Lobby can fetch it by
 * name. The helpers here add PhotonViews beside scripts and route button clicks to scripts on
 * other objects.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
	static partial class Scenes
	{
		static partial void RegisterMore()
		{
			Engine.RegisterScene("MultiScene", MultiScene);
			Engine.RegisterScene("Lobby", Lobby);
			// The lobby player's PhotonView observes the LobbyPlayer script itself, whereas match
			// players observe their transform.
			Prefab("LobbyPlayer", go => {
				go.tag = "LobbyPlayer";
				LobbyPlayer player = Add<LobbyPlayer>(go);
				Add<PhotonView>(go).observed.Add(player);
			}, true);
			// Registration runs as a chain: Register, then RegisterMore, then RegisterMatch, then
			// RegisterMore2.
			RegisterMatch();
		}

		static partial void RegisterMatch();

		/// <summary>
		/// Each call adds another PhotonView, so calling View on an object that already went
		/// through Scripted gives it two.
		/// </summary>
		static PhotonView View(GameObject go) { return Add<PhotonView>(go); }

		/// <summary>A script that calls photonView, with its PhotonView beside it.</summary>
		static T Scripted<T>(GameObject go) where T : Component, new()
		{
			T script = Add<T>(go);
			View(go);
			return script;
		}

		/// <summary>A button whose On Click reaches a component on another object.</summary>
		static GameObject Wired(string name, GameObject parent, Component target)
		{
			// Btn supplies the Button and an Image. Adding target to onClick lets the "click"
			// command find methods on target as well.
			GameObject go = Btn(name, parent);
			go.GetComponent<Button>().onClick.Add(target);
			return go;
		}

		// ---- the online menu ----
		static void MultiScene()
		{
			GameObject canvas = Ui("Canvas");
			GameObject manager = Obj("PhotonManager");
			PhotonManager photon = Scripted<PhotonManager>(manager);
			// This is the same connecting version that StartPhoton and SinglePhotonManager are
			// given.
			photon.connectingVersion = "1.0";
			photon.RegionSelect = Ui("RegionSelect", canvas);
			photon.First = Ui("First", canvas);
			photon.StatusText = Label("StatusText", photon.First);
			photon.RoomButtonContent = Ui("RoomList", canvas);
			// RoomButton is not registered; PhotonManager reaches it only through this field. The
			// tag and the four labels are what a listed room fills in.
			photon.RoomButton = Prefab("RoomButton", go => {
				go.tag = "RoomButton";
				Add<Button>(go);
				LobbyRoomButton button = Add<LobbyRoomButton>(go);
				button.RoomNameLabel = Label("RoomNameLabel", go);
				button.StageNameLabel = Label("StageNameLabel", go);
				button.PlayerNumLabel = Label("PlayerNumLabel", go);
				button.GameRuleLabel = Label("GameRuleLabel", go);
			});
			// CreateRoomName receives the field's inner text label, not the InputField itself.
			photon.CreateRoomName = Field("RoomNameField", canvas).textComponent;
			// Each dropdown's onValueChanged becomes the bound PhotonManager method, and the
			// "pick" command invokes it after setting the value.
			Drop("GameRule", canvas, photon.SelectGameRule);
			Drop("HowGame", canvas, photon.HowGameSelect);
			Drop("HowPeople", canvas, photon.HowPeople);
			// The normal stage picker starts hidden while the zombie stage label shows.
			photon.StageSelect = Drop("StageSelect", canvas, photon.SelectStage).gameObject;
			photon.StageSelect.SetActive(false);
			photon.ZombieStageSelect = Label("ZombieStageSelect", canvas, "LostHospital").gameObject;
			photon.LoadingPanel = Ui("LoadingPanel", canvas, false);
			Label("Loading", photon.LoadingPanel, "nowLoading");
		}

		// ---- the room's lobby ----
		static void Lobby()
		{
			GameObject canvas = Ui("Canvas");
			GameObject managerObj = Obj("LobbyManger");
			LobbyManger manager = Scripted<LobbyManger>(managerObj);
			manager.TeamAContent = Ui("TeamAContent", canvas);
			manager.TeamBContent = Ui("TeamBContent", canvas);
			manager.TeamALabel = Label("TeamALabel", canvas);
			manager.TeamBLabel = Label("TeamBLabel", canvas);
			manager.PlayerInfo = Prefab("PlayerInfo", go => {
				go.tag = "PlayerInfo";
				PlayerInfo info = Add<PlayerInfo>(go);
				info.Name = Label("PlayerName", go);
				info.Level = Label("PlayerLevel", go);
			});
			// This lookup depends on RegisterMore having already registered "LobbyPlayer", which
			// it does before any scene is built.
			manager.LobbyPlayer = Engine.prefabs["LobbyPlayer"];

			GameObject infoObj = Obj("LobbyInfo");
			LobbyInfo info = Scripted<LobbyInfo>(infoObj);
			info.LobbyInfoLabel = Label("LobbyInfoLabel", canvas);

			// The window starts inactive, so its dropdowns and field can be reached by Find only
			// once the window is shown.
			GameObject window = Ui("RoomInfoWindow", canvas, false);
			GameObject roomInfo = Btn("RoomInfoButton", canvas);
			WindowInRoom inRoom = Scripted<WindowInRoom>(roomInfo);
			inRoom.RoomInfoWindow = window;
			Drop("GameRule", window, inRoom.SelectGameRule);
			Drop("HowGame", window, inRoom.HowGameSelect);
			Drop("StageSelect", window, inRoom.SelectStage);
			Drop("HowPeople", window, inRoom.HowPeople);
			InputField roomName = Field("RoomNameField", window);
			// Typing into RoomNameField calls ChangeStageName through onEndEdit.
			roomName.onEndEdit = inRoom.ChangeStageName;
			inRoom.RoomName = roomName.textComponent;
			GameObject closeObj = Btn("CloseRoomInfo", window);
			// The close button gets its own WindowFalse and PhotonView; it hides the window and
			// holds the LobbyInfo script.
			WindowFalse close = Scripted<WindowFalse>(closeObj);
			close.Window = window;
			close.LobbyInfoScript = info;

			GameObject chatObj = Obj("RoomChat");
			RoomChatMod chat = Scripted<RoomChatMod>(chatObj);
			Add<AudioSource>(chatObj);
			chat.LobbyMangerScript = manager;
			chat.Chat = Ui("Chat", canvas);
			chat.Comment = Prefab("Comment", go => Add<Text>(go));
			chat.RemoveChar = Field("ChatField", canvas);
			chat.Character = chat.RemoveChar.textComponent;
			chat.CountEffect = Clip("Count");
			chat.StartEffect = Clip("Start");
			chat.ReadyPanel = Ui("ReadyPanel", canvas, false);
			Wired("SendButton", canvas, chat);
			// Both buttons route clicks to the chat script. StartButton sits on the start button
			// itself, so its methods are reachable there too.
			Add<StartButton>(Wired("StartButton", canvas, chat));

			chat.LoadingPanel = Ui("LoadingPanel", canvas, false);
			// The stage name label sits beside five hidden stage pictures, one per stage name.
			LoadingStageName stage = Add<LoadingStageName>(Label("LoadingStageName", chat.LoadingPanel).gameObject);
			stage.StoneSquare = Picture("StoneSquare", chat.LoadingPanel);
			stage.Restaurant = Picture("Restaurant", chat.LoadingPanel);
			stage.Picnic = Picture("Picnic", chat.LoadingPanel);
			stage.Laboratory = Picture("Laboratory", chat.LoadingPanel);
			stage.LostHospital = Picture("LostHospital", chat.LoadingPanel);
			Text dots = Label("nowLoading", chat.LoadingPanel, "nowLoading");
			// nowLoadingText is given its own Text as LoadingText.
			Add<nowLoadingText>(dots.gameObject).LoadingText = dots;
		}

		/// <summary>A blank placeholder picture, labelled so the screen shows which one is up.</summary>
		static GameObject Picture(string stage, GameObject parent)
		{
			// The picture is a label named after the stage plus "Picture" and starts hidden.
			GameObject go = Label(stage + "Picture", parent, "[" + stage + " picture]").gameObject;
			go.SetActive(false);
			return go;
		}
	}
}
