/*
 * Builds the offline scenes: the single-player battle in two modes, a bare result screen, and a
 * practice scene for PlayerControll. Battle builds GOD, which holds the stages, the bot prefabs
 * and the mode UI, and then a GameMain object that holds the player and its controls. It passes
 * GOD, GameMain, Reload and the dead camera among RemainPlayer, Reload, HpBarCtrl and ZeroReload.
 * Apart from the bots built through Bot, these scripts are added with Add, so they get no
 * PhotonView.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
	static partial class Scenes
	{
		static partial void RegisterSingle()
		{
			// Main and MainDeathM share one builder; each lambda fixes the mode string that GOD,
			// RemainPlayer and HpBarCtrl read.
			Engine.RegisterScene("Main", () => Battle("PointM"));
			Engine.RegisterScene("MainDeathM", () => Battle("DeathM"));
			Engine.RegisterScene("Result", () => Label("ResultLabel", Ui("Canvas"), "Result"));
			Engine.RegisterScene("Practice", Practice);
		}

		/// <summary>A bot of the single-player battle: the A* bot with BotAHp or BotBHp.</summary>
		static GameObject BattleBot(string team, string target)
		{
			// "TeamA".Substring(4) is "A", so the prefab is named "TeamABot". Bot does the shared
			// setup, and then the team picks BotAHp or BotBHp, each with its own dead body.
			return Prefab("Team" + team.Substring(4) + "Bot", go => {
				Bot(go, team, target);
				if (team == "TeamA") Add<BotAHp>(go).DeadBody = Body();
				else Add<BotBHp>(go).DeadBody = Body();
			});
		}

		// ---- the single-player battle, in PointM (Main) or DeathM (MainDeathM) ----
		static void Battle(string mode)
		{
			GameObject canvas = Ui("Canvas");
			Ui("FinishUI", canvas);
			Slider hpBar = Bar("HpBar", canvas);
			hpBar.maxValue = 100;

			GameObject godObj = Obj("GOD");
			GOD god = Add<GOD>(godObj);
			god.GameMode = mode;
			// RuleNum 2 also appears as the "Point 2" label below.
			god.PlayerNum = 2;
			god.RuleNum = 2;
			god.Stage0 = Stage("StoneSquare");
			god.Stage1 = Stage("Restaurant");
			god.Stage2 = Stage("Picnic");
			god.Stage3 = Stage("Laboratory");
			god.Camera = Obj("Camera");
			god.TeamABot = BattleBot("TeamA", "TeamB");
			god.TeamBBot = BattleBot("TeamB", "TeamA");
			// FinishUI was created active at the top of Battle, which lets GameObject.Find reach
			// it.
			god.FinishUI = GameObject.Find("FinishUI");
			god.KillLabel = KillLabel();

			// The player is inside GameMain: it shows with the controls and goes with them at death.
			GameObject mainObj = Ui("GameMain", canvas, false);
			god.GameMain = mainObj;
			// The player is a child of the inactive GameMain, so it and its children stay inactive
			// in the hierarchy until GameMain is shown.
			GameObject player = Obj("Player", mainObj);
			god.Player = player;
			Add<Rigidbody2D>(player);
			Add<CircleCollider2D>(player).radius = 0.5f;
			// The AK47 reload event fires at 1.6 here, while bots use 1.5.
			Clips(player, ("ReloadAK47", 1.6f, "GameMainReload"), ("ReloadSubWeapon", 0.5f, "GameMainReload"));
			GameObject spawnArea = Obj("SpawnArea", player);
			spawnArea.transform.localPosition = new Vector3(0, 1, 0);

			// GameMain sits on the GameMain object and not on the player. It reaches the player
			// through its SpawnArea and HaveWeaponObj children.
			GameMain main = Add<GameMain>(mainObj);
			Add<AudioSource>(mainObj);
			// WalkSpeed and RotateSpeed are non-public, so they are written through Set.
			Set(main, "WalkSpeed", 5f);
			Set(main, "RotateSpeed", 5f);
			main.BulletSpeed = 3;
			main.GranadeSpeed = 150;
			Sounds(main);
			main.BulletsLabel = Label("BulletsLabel", mainObj);
			main.NifeRange = KnifeRange();
			main.Bullet = OfflineBullet();
			main.Granade = Grenade();
			main.ReloadSlider = ReloadBar();
			main.UI = canvas;
			main.SpawnArea = spawnArea;

			// The weapon icons live under GameMain, and GameMain uses them as ChangeWeaponObj.
			WeaponImage images = Add<WeaponImage>(Ui("WeaponImage", mainObj));
			images.GameMain = mainObj;
			main.ChangeWeaponObj = images.gameObject;
			Images(images);
			HaveWeapon have = Add<HaveWeapon>(Obj("HaveWeapon", player));
			have.GameMain = mainObj;
			main.HaveWeaponObj = have.gameObject;
			HeldWeapons(have);
			GameObject legs = Obj("Legs", player);
			Add<LowBodyControll>(legs).FootSound = Clip("Foot");
			Add<Animator>(legs);
			Add<AudioSource>(legs);

			god.GameModeUI = Ui("GameModeUI", canvas, false);
			god.TeamAPoint = Label("TeamAPoint", god.GameModeUI, "0");
			god.TeamBPoint = Label("TeamBPoint", god.GameModeUI, "0");
			// The label reads "Point " followed by RuleNum, which gives "Point 2".
			god.GameModeUIPoint = Label("PointMode", god.GameModeUI, "Point " + god.RuleNum).gameObject;
			god.GameModeUIPoint.SetActive(false);
			// The TimeUp button routes its clicks to GOD.
			god.GameModeUITimer = Wired("TimeUp", god.GameModeUI, god);
			god.GameModeUITimer.SetActive(false);
			god.FinishDeathM = Label("FinishDeathM", canvas, "Finish").gameObject;
			god.FinishDeathM.SetActive(false);
			god.TeamAWinLabel = Label("TeamAWinLabel", canvas, "TeamA Win").gameObject;
			god.TeamBWinLabel = Label("TeamBWinLabel", canvas, "TeamB Win").gameObject;
			god.DrawLabel = Label("DrawLabel", canvas, "Draw").gameObject;
			foreach (GameObject label in new[] { god.TeamAWinLabel, god.TeamBWinLabel, god.DrawLabel }) label.SetActive(false);

			GameObject remainObj = Ui("RemainPlayer", canvas);
			RemainPlayer remain = Add<RemainPlayer>(remainObj);
			remain.GOD = godObj;
			remain.GameMode = mode;
			remain.PlayerNum = god.PlayerNum;
			TeamIcons(remain);
			god.RemainPlayer = remainObj;

			// Unlike the match's dead camera, this one starts inactive.
			GameObject deadCamera = Obj("DeadCamera", null, false);
			deadCamera.tag = "MainCamera";
			Add<DeadCamera>(deadCamera).offset = new Vector3(0, 0, -10);
			god.DeadCamera = deadCamera;

			GameObject reloadObj = Ui("Reload", canvas, false);
			Add<Slider>(reloadObj);
			// The Slider and the Reload script share one object, and ReloadSlider points back at
			// that object.
			Reload reload = Add<Reload>(reloadObj);
			reload.GOD = godObj;
			reload.GameMain = mainObj;
			reload.ReloadSlider = reloadObj;
			reload.WeaponSelectButton = Wired("ReloadWeaponSelect", reloadObj, reload);
			god.Reload = reloadObj;

			// HpBarCtrl sits on the player and holds GOD, Reload, the dead camera and GameMain so
			// it can switch between them.
			HpBarCtrl hp = Add<HpBarCtrl>(player);
			hp.GOD = godObj;
			hp.GameMode = mode;
			hp.Reload = reloadObj;
			hp.HpText = Label("HpLabel", canvas);
			hp.DeadBody = Body();
			hp.DeadCamera = deadCamera;
			hp.GameMainObj = mainObj;

			// TeamSelect starts hidden; both team buttons route their clicks to GOD.
			god.TeamSelect = Ui("TeamSelect", canvas, false);
			Wired("TeamAButton", god.TeamSelect, god);
			Wired("TeamBButton", god.TeamSelect, god);

			ZeroReload pick = Add<ZeroReload>(Ui("WeaponSelect", canvas));
			pick.GameMain = mainObj;
			// After a weapon is picked the picker leads to TeamSelect, where the match picker
			// leads to GameUI.
			pick.FirstUI = god.TeamSelect;
			WeaponButtons(pick);
		}

		// ---- the earlier controller, PlayerControll ----
		static void Practice()
		{
			// Builds one TeamA player with PlayerControll and its labels directly on a canvas,
			// with no GOD and no bots.
			GameObject canvas = Ui("Canvas");
			GameObject player = Obj("Player");
			player.tag = "TeamA";
			player.layer = Layer("TeamA");
			PlayerControll control = Add<PlayerControll>(player);
			Set(control, "WalkSpeed", 5f);
			Set(control, "RotateSpeed", 5f);
			control.NifeAttackTime = 0.3f;
			control.AK47AttackTime = 0.1f;
			control.HandGunAttackTime = 0.2f;
			control.BulletSpeed = 3;
			control.Myteam = "TeamA";
			control.BulletsLabel = Label("BulletsLabel", canvas);
			// For each weapon a held label and an icon label are stored in PlayerControll's fields
			// of the same names. Only AK47's pair starts active.
			foreach (string w in new[] { "Nife", "HandGun", "AK47" })
			{
				GameObject held = Label(w, player, "[" + w + " held]").gameObject;
				GameObject image = Label(w + "Image", canvas, w + " icon").gameObject;
				held.SetActive(w == "AK47");
				image.SetActive(w == "AK47");
				typeof(PlayerControll).GetField(w).SetValue(control, held);
				typeof(PlayerControll).GetField(w + "Image").SetValue(control, image);
			}
			control.NifeRange = KnifeRange();
			control.Bullet = OfflineBullet();
			control.SpawnArea = Obj("SpawnArea", player);
			control.SpawnArea.transform.localPosition = new Vector3(0, 1, 0);
			Sounds(control);
			Add<Rigidbody2D>(player);
			Add<CircleCollider2D>(player).radius = 0.5f;
			Add<AudioSource>(player);
			// Each weapon state gets one animation event, and each event calls the method of the
			// matching PlayerControll action.
			Clips(player, ("ReloadAK47", 1.5f, "ReloadAK47"), ("ReloadHandGun", 0.5f, "ReloadHandGun"), ("Nife", 0.2f, "NifeSwing"));
		}
	}
}
