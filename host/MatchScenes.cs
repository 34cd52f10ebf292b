/*
 * Builds the networked match scene, the post-match ranking scene and the solo connection scene,
 * together with the player, bot and game-data prefabs they spawn. RegisterMatch is reached from
 * RegisterMore, registers these scenes and prefabs, and then calls RegisterMore2. Small builders
 * make placeholder prefabs such as bullets, knife range, grenade, dead body and icons. Reflection
 * helpers fill script fields whose names follow a pattern, which ties the script types to exact
 * field names. MultiMain builds the canvas tree first and then passes each object to the scripts
 * that need it, so MultiGameData, MultiReload, the point view, the timer, the remaining-player
 * icons, the weapon picker and the cameras all point at one another.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
	static partial class Scenes
	{
		/// <summary>
		/// Entry 0 of each row is both the panel's object name and, with "Button" appended, the
		/// name of the picker field that stores the panel. The remaining entries are weapon names,
		/// spelled as the picker expects them.
		/// </summary>
		static readonly string[][] WeaponCategories = {
			new[] { "MainWeaponSelect", "AK47", "M4A1", "L96", "UMP", "M249" },
			new[] { "SubWeaponSelect", "Glock", "ColtPython", "DesertEagle" },
			new[] { "ArmWeaponSelect", "Nife", "CombatKnife" },
			new[] { "BonusWeaponSelect", "Granade" } };

		static partial void RegisterMatch()
		{
			// Scene builders are registered by name; nothing in a scene is built until that scene
			// is loaded.
			Engine.RegisterScene("multiMain", MultiMain);
			Engine.RegisterScene("MultiResult", MultiResult);
			Engine.RegisterScene("SingleScene", SingleScene);
			// Prefabs built with register true go to Engine.RegisterPrefab, where scenes can fetch
			// them by name, as Lobby does with "LobbyPlayer".
			Prefab("multiGameData", go => View(go), true);
			// The four player prefabs share one builder and differ only in team: Player and
			// PlayerGignA are TeamA, PlayerB and PlayerGignB are TeamB.
			Prefab("Player", go => Player(go, "TeamA"), true);
			Prefab("PlayerB", go => Player(go, "TeamB"), true);
			Prefab("PlayerGignA", go => Player(go, "TeamA"), true);
			Prefab("PlayerGignB", go => Player(go, "TeamB"), true);
			// A bot is given its own team and the opposing team as its target.
			Prefab("BotA", go => Bot(go, "TeamA", "TeamB"), true);
			Prefab("BotB", go => Bot(go, "TeamB", "TeamA"), true);
			// RegisterMore2 runs only after every prefab above is registered.
			RegisterMore2();
		}

		static partial void RegisterMore2();

		/// <summary>A blank placeholder: an empty object (art, effects).</summary>
		static GameObject Blank(string name) { return Prefab(name, go => { }); }

		/// <summary>A placeholder icon: an image labelled with what it shows.</summary>
		static GameObject Icon(string name, string shows)
		{
			return Prefab(name, go => { Add<Image>(go); Add<Text>(go).text = shows; });
		}

		static GameObject Body()
		{
			// The "DeadBody" tag makes bodies show in the "show" dump with their position.
			// DeathBody.obj points back at the body's own object.
			return Prefab("DeadBody", go => { Add<SpriteRenderer>(go); Add<DeathBody>(go).obj = go; go.tag = "DeadBody"; });
		}

		static GameObject KillLabel() { return Prefab("KillLabel", go => Add<Text>(go).text = "Kill!"); }

		/// <summary>
		/// With body false the object gets only a trigger-less CircleCollider2D and no Rigidbody2D.
		/// </summary>
		static GameObject Round(string name, float radius, bool body)
		{
			return Prefab(name, go => {
				Add<CircleCollider2D>(go).radius = radius;
				if (body) Add<Rigidbody2D>(go);
			});
		}

		/// <summary>
		/// Each tuple gives its animator state exactly one event; a later tuple with the same state
		/// replaces the earlier one. For example, ("ReloadAK47Multi", 1.5f, "ReloadBullets") sets
		/// events["ReloadAK47Multi"] to [(1.5, "ReloadBullets")].
		/// </summary>
		static Animator Clips(GameObject go, params (string state, float time, string function)[] events)
		{
			Animator anim = Add<Animator>(go);
			foreach (var e in events) anim.events[e.state] = new[] { (e.time, e.function) };
			return anim;
		}

		/// <summary>A stage: spawn points "A (0)" to "B (7)" facing each other, waypoints "1" to "6".</summary>
		static GameObject Stage(string name, System.Action<GameObject> extra = null)
		{
			// Spawn point i sits at x = -3 for A and x = 3 for B, with y = 0.05 * i, so "A (7)" is
			// at (-3, 0.35). Waypoint i has y = (i - 3.5) * 3 and sits on the left when i is odd:
			// "1" is at (-6, -7.5), "2" at (6, -4.5) and "6" at (6, 7.5). extra runs last, so it
			// adds to these default children.
			return Prefab(name, go => {
				Add<Text>(go).text = "[" + name + " ground]";
				for (int i = 0; i < 8; i++)
				{
					Obj("A (" + i + ")", go).transform.localPosition = new Vector3(-3, 0.05f * i, 0);
					Obj("B (" + i + ")", go).transform.localPosition = new Vector3(3, 0.05f * i, 0);
				}
				for (int i = 1; i <= 6; i++)
					Obj(i.ToString(), go).transform.localPosition = new Vector3(i % 2 == 0 ? 6 : -6, (i - 3.5f) * 3, 0);
				extra?.Invoke(go);
			});
		}

		/// <summary>Every AudioClip field of a script gets a placeholder clip named after it.</summary>
		static void Sounds(Component script)
		{
			// Only public fields are seen. Every "Sound" in the field name is removed, so a field
			// named AK47Sound receives a clip named "AK47".
			foreach (var f in script.GetType().GetFields())
				if (f.FieldType == typeof(AudioClip)) f.SetValue(script, Clip(f.Name.Replace("Sound", "")));
		}

		/// <summary>Every ...Image field of a weapon-icon script gets a labelled placeholder icon.</summary>
		static void Images(Component script)
		{
			// A field named AK47Image gets a new icon object named "AK47Image" that shows "AK47
			// icon". Every call builds fresh icons.
			foreach (var f in script.GetType().GetFields())
				if (f.FieldType == typeof(GameObject) && f.Name.EndsWith("Image"))
					f.SetValue(script, Icon(f.Name, f.Name.Replace("Image", "") + " icon"));
		}

		/// <summary>The held weapon models of HaveWeapon or MultiHaveWeapon.</summary>
		static void HeldWeapons(Component script)
		{
			// The script type must declare public GameObject fields with exactly these names. The
			// grenade field is spelled Granede and receives the model named Granade.
			foreach (string w in new[] { "AK47", "M4A1", "L96", "UMP", "M249", "Glock", "ColtPython", "DesertEagle", "Nife", "CombatKnife" })
				script.GetType().GetField(w).SetValue(script, Weapon(w));
			script.GetType().GetField("Granede").SetValue(script, Weapon("Granade"));
		}

		/// <summary>The sixteen team icons A0 to B7 of RemainPlayer or MultiRemainPlayer, hidden.</summary>
		static void TeamIcons(Component script)
		{
			// Fields A0 to A7 and then B0 to B7 are filled in that order. Each icon is a label
			// parented to the script's own object.
			foreach (string t in new[] { "A", "B" })
				for (int i = 0; i < 8; i++)
				{
					GameObject icon = Label(t + i, script.gameObject, "[" + t + " alive]").gameObject;
					icon.SetActive(false);
					script.GetType().GetField(t + i).SetValue(script, icon);
				}
		}

		/// <summary>A light bullet: a hit barely pushes its target, and a BulletSpeed of 3 gives it 10 units a second.</summary>
		static GameObject OfflineBullet()
		{
			// Every call builds a separate bullet prefab, each with its own Blood and BulletEffect
			// blanks.
			return Prefab("Bullet", b => {
				Bullets bullet = Add<Bullets>(b);
				Add<CircleCollider2D>(b).radius = 0.1f;
				Add<Rigidbody2D>(b).mass = 0.01f;
				bullet.Blood = Blank("Blood");
				bullet.BulletEffect = Blank("BulletEffect");
			});
		}

		static GameObject KnifeRange()
		{
			// The knife's reach is a radius of 0.8, larger than the 0.5 body radius that players
			// and bots get.
			return Prefab("NifeRange", n => {
				Nife nife = Add<Nife>(n);
				Add<CircleCollider2D>(n).radius = 0.8f;
				Add<Rigidbody2D>(n);
				nife.Blood = Blank("Blood");
				nife.Dust = Blank("Dust");
			});
		}

		static GameObject Grenade()
		{
			// The grenade gets a Rigidbody2D but no collider.
			return Prefab("Granade", g => {
				Granade granade = Add<Granade>(g);
				Add<Rigidbody2D>(g);
				granade.GranadeEffect = Blank("GranadeEffect");
				granade.GranadeMark = Blank("GranadeMark");
			});
		}

		/// <summary>
		/// The Slider and the ReloadSlider script sit on the same object.
		/// </summary>
		static GameObject ReloadBar() { return Prefab("ReloadSlider", s => { Add<Slider>(s); Add<ReloadSlider>(s); }); }

		/// <summary>
		/// The weapon picker's four category panels (its ...SelectButton fields), each holding a button
		/// per weapon whose click reaches the picker's method of that name, as AK47 calls AK47Button.
		/// </summary>
		static void WeaponButtons(Component picker)
		{
			foreach (string[] category in WeaponCategories)
			{
				// The weapon buttons are children of their panel, so hiding a panel also hides its
				// buttons from Find and from "show", since both list only objects active in the
				// hierarchy.
				GameObject panel = Ui(category[0], picker.gameObject);
				picker.GetType().GetField(category[0] + "Button").SetValue(picker, panel);
				for (int i = 1; i < category.Length; i++) Wired(category[i], panel, picker);
			}
		}

		/// <summary>
		/// A held weapon model is an icon named after the weapon that shows "[AK47 held]" or the
		/// like.
		/// </summary>
		static GameObject Weapon(string name) { return Icon(name, "[" + name + " held]"); }

		/// <summary>
		/// The player is tagged with its team and placed on its team layer. Register stops that
		/// layer from colliding with the team's own bullet layer.
		/// </summary>
		static void Player(GameObject go, string team)
		{
			go.tag = team;
			go.layer = Layer(team);
			MultiPlayer player = Add<MultiPlayer>(go);
			player.Myteam = team;
			// Any team other than "TeamA" makes "TeamA" the target.
			player.targetTeam = team == "TeamA" ? "TeamB" : "TeamA";
			player.BulletSpeed = 3;
			player.GranadeSpeed = 150;
			Sounds(player);
			// This bullet matches OfflineBullet except that it uses MultiBullets and also gets a
			// Dust blank.
			player.Bullet = Prefab("Bullet", b => { // light, as OfflineBullet
				MultiBullets bullet = Add<MultiBullets>(b);
				Add<CircleCollider2D>(b).radius = 0.1f;
				Add<Rigidbody2D>(b).mass = 0.01f;
				bullet.Dust = Blank("Dust");
				bullet.Blood = Blank("Blood");
				bullet.BulletEffect = Blank("BulletEffect");
			});
			player.NifeRange = KnifeRange();
			player.Granade = Grenade();
			player.ReloadSlider = ReloadBar();
			// The spawn area sits one unit above the player's origin, in local space.
			player.SpawnArea = Obj("SpawnArea", go);
			player.SpawnArea.transform.localPosition = new Vector3(0, 1, 0);

			MultiHpBarCtrl hp = Add<MultiHpBarCtrl>(go);
			hp.KillLabel = KillLabel();
			hp.DeadBody = Body();
			Add<Rigidbody2D>(go);
			Add<CircleCollider2D>(go).radius = 0.5f;
			Add<AudioSource>(go);
			// Both reload states call ReloadBullets, one at 1.5 and one at 0.5.
			Clips(go, ("ReloadAK47Multi", 1.5f, "ReloadBullets"), ("ReloadHandGunMulti", 0.5f, "ReloadBullets"));
			// The player's PhotonView observes its transform. MultiPlayer is added with Add, not
			// Scripted, so the root has just this one view.
			View(go).observed.Add(go.transform);

			GameObject held = Obj("HaveWeapon", go);
			player.HaveWeaponObj = held;
			// Scripted gives the held-weapon child a PhotonView of its own, and have.Player points
			// back to the root.
			MultiHaveWeapon have = Scripted<MultiHaveWeapon>(held);
			have.Player = go;
			HeldWeapons(have);

			GameObject legs = Obj("Legs", go);
			MultiLowBodyControll low = Scripted<MultiLowBodyControll>(legs);
			Add<Animator>(legs);
			Add<AudioSource>(legs);
			low.MPlayer = go;
			low.FootSound = Clip("Foot");
		}

		/// <summary>A bot of the A* kind: sight trigger, AK47, reload clip calling GameMainReload.</summary>
		static void Bot(GameObject go, string team, string target)
		{
			// Bots are set up like players in team, layer, bullet speed and spawn area, but use
			// EnemyAI with AILerp for movement.
			go.tag = team;
			go.layer = Layer(team);
			EnemyAI ai = Add<EnemyAI>(go);
			// RotateSpeed is written through Set because it is a non-public field.
			Set(ai, "RotateSpeed", 5f);
			ai.AK47AttackTime = 0.1f;
			ai.BulletSpeed = 3;
			ai.targetTeam = target;
			// The masks come from the layer numbers in Register: a TeamA bot targets TeamB, layer
			// 9, giving 1 << 9 = 512, and Stage is layer 12, giving 4096.
			ai.LayerMask = 1 << Layer(target);
			ai.StageMask = 1 << Layer("Stage");
			ai.AK47Sound = Clip("AK47");
			ai.ReloadSound = Clip("Reload");
			ai.Bullet = OfflineBullet();
			ai.SpawnArea = Obj("SpawnArea", go);
			ai.SpawnArea.transform.localPosition = new Vector3(0, 1, 0);
			Add<AILerp>(go);
			Add<Rigidbody2D>(go);
			Add<CircleCollider2D>(go).radius = 0.5f;
			// This second circle is a trigger of radius 8, separate from the 0.5 body collider.
			CircleCollider2D sight = Add<CircleCollider2D>(go);
			sight.radius = 8;
			sight.isTrigger = true;
			Add<AudioSource>(go);
			// The bot's reload state calls GameMainReload at 1.5.
			Clips(go, ("ReloadAK47", 1.5f, "GameMainReload"));
			View(go).observed.Add(go.transform);
			GameObject legs = Obj("Legs", go);
			EnemyLowBody low = Add<EnemyLowBody>(legs);
			Add<Animator>(legs);
			Add<AudioSource>(legs);
			low.obj = go;
			low.FootSound = Clip("Foot");
		}

		// ---- the match ----
		static void MultiMain()
		{
			// GameUI starts inactive, together with everything under it; FinishUI starts active.
			GameObject canvas = Ui("Canvas");
			GameObject ui = Ui("UI", canvas);
			GameObject gameUI = Ui("GameUI", ui, false);
			Label("BulletsLabel", gameUI);
			Slider hpBar = Bar("HpBar", gameUI);
			hpBar.maxValue = 100;
			Label("HpLabel", gameUI);
			Ui("FinishUI", canvas);

			// MultiGameData sits on "GameMain" next to its PhotonView. Other scripts receive this
			// object or this script.
			GameObject mainObj = Obj("GameMain");
			MultiGameData data = Scripted<MultiGameData>(mainObj);
			data.GameUI = gameUI;
			data.Chat = (RectTransform)Ui("Chat", canvas).transform;
			data.GameModeUI = Ui("GameModeUI", canvas, false);
			data.DeadUI = Ui("DeadUI", canvas, false);
			// Each Stage call builds a new stage prefab with its own spawn points and waypoints.
			data.Stage0 = Stage("StoneSquare");
			data.Stage1 = Stage("Restaurant");
			data.Stage2 = Stage("Picnic");
			data.Stage3 = Stage("Laboratory");
			data.Lobby = Stage("LobbyStage");
			data.LostHospital0 = LostHospital(0);
			data.LostHospital1 = LostHospital(1);
			data.LostHospital2 = LostHospital(2);
			data.BotSpawnScript = Add<BotSpawn>(mainObj);

			GameObject reloadObj = Ui("Reload", canvas, false);
			MultiReload reload = Scripted<MultiReload>(reloadObj);
			reload.GameMainScript = data;
			reload._slider = Bar("RoundSlider", reloadObj);
			reload.TeamAWinLabel = Label("TeamAWinLabel", reloadObj, "TeamA Win").gameObject;
			reload.TeamBWinLabel = Label("TeamBWinLabel", reloadObj, "TeamB Win").gameObject;
			reload.DrawLabel = Label("DrawLabel", reloadObj, "Draw").gameObject;
			// The result labels are created active and then hidden; the reload script holds
			// references to all three.
			foreach (GameObject label in new[] { reload.TeamAWinLabel, reload.TeamBWinLabel, reload.DrawLabel }) label.SetActive(false);
			reload.DeadUI = data.DeadUI;
			reload.GameUI = gameUI;

			// PointViewer and Timer are created inactive under the inactive GameModeUI, and each
			// gets its own PhotonView. Both also point at the Reload object.
			data.PointViewer = Ui("PointViewer", data.GameModeUI, false);
			MultiPointView points = Add<MultiPointView>(data.PointViewer);
			View(data.PointViewer);
			points.PointNum = Label("GoalPoint", data.PointViewer);
			points.TeamAPointLabel = Label("TeamAPoint", data.PointViewer);
			points.TeamBPointLabel = Label("TeamBPoint", data.PointViewer);
			points.Reload = reloadObj;

			data.Timer = Ui("Timer", data.GameModeUI, false);
			MultiTimer timer = Add<MultiTimer>(data.Timer);
			View(data.Timer);
			timer.Timer = Label("TimerLabel", data.Timer);
			timer.Reload = reloadObj;

			GameObject remainObj = Ui("RemainPlayer", canvas);
			MultiRemainPlayer remain = Scripted<MultiRemainPlayer>(remainObj);
			// TeamIcons needs the fields A0 to B7 on MultiRemainPlayer.
			TeamIcons(remain);
			remain.GameMain = mainObj;
			remain.PointScript = points;
			remain.Reload = reloadObj;
			data.RemainPlayerScript = remain;

			Add<PhotonGameManeger>(Obj("PhotonGameManeger"));
			Add<AstarPath>(Obj("AstarPath"));

			GameObject pickObj = Ui("WeaponSelect", canvas);
			MultiZeroReload pick = Scripted<MultiZeroReload>(pickObj);
			pick.GameMain = mainObj;
			pick.GameDataScript = data;
			pick.FirstUI = gameUI;
			// WeaponButtons needs the four ...SelectButton fields on MultiZeroReload.
			WeaponButtons(pick);

			Images(Add<MultiWeaponImage>(Ui("WeaponImage", gameUI)));

			// Three objects carry the "MainCamera" tag: the player camera, the dead camera and the
			// spectator inside DeadUI.
			GameObject camera = Obj("PlayerCamera");
			camera.tag = "MainCamera";
			Add<Follow>(camera).offset = new Vector3(0, 0, -10);

			GameObject deadCameraObj = Obj("DeadCamera");
			deadCameraObj.tag = "MainCamera";
			DeadCamera deadCamera = Add<DeadCamera>(deadCameraObj);
			deadCamera.offset = new Vector3(0, 0, -10);
			GameObject spectator = Obj("MultiDeadCamera", data.DeadUI);
			spectator.tag = "MainCamera";
			MultiDeadCamera multiDead = Add<MultiDeadCamera>(spectator);
			multiDead.GameMain = mainObj;
			multiDead.offset = new Vector3(0, 0, -10);
			// Wired puts deadCamera into the ChangeTarget button's onClick, and multiDead is then
			// added as well. Clicking ChangeTarget therefore looks for the method on both camera
			// scripts, as well as on the button's own scripts.
			Wired("ChangeTarget", data.DeadUI, deadCamera).GetComponent<Button>().onClick.Add(multiDead);
		}

		static partial void ZombieStage(GameObject stage, int area);

		/// <summary>
		/// Area 0, 1 or 2 names the stage LostHospital0, 1 or 2. ZombieStage then adds to it after
		/// the default spawn points and waypoints.
		/// </summary>
		static GameObject LostHospital(int area)
		{
			return Stage("LostHospital" + area, go => ZombieStage(go, area));
		}

		// ---- after the match ----
		static void MultiResult()
		{
			GameObject canvas = Ui("Canvas");
			GameObject resultObj = Obj("MultiResult");
			MultiResult result = Scripted<MultiResult>(resultObj);
			result.RankingContent = Ui("Ranking", canvas);
			// RankInUser is not registered; MultiResult reaches it only through this field. Each
			// row holds four labels.
			result.RankInUser = Prefab("RankInUser", go => {
				Add<Image>(go);
				RankingUser user = Add<RankingUser>(go);
				user.Rank = Label("Rank", go);
				user.UserName = Label("UserName", go);
				user.KillNum = Label("KillNum", go);
				user.DeadNum = Label("DeadNum", go);
			});
		}

		// ---- solo ----
		static void SingleScene()
		{
			// Two separate SinglePhotonManager objects are built: the first sets only the version,
			// the second sets the rule and the stage.
			GameObject managerObj = Obj("SinglePhotonManager");
			Scripted<SinglePhotonManager>(managerObj).connectingVersion = "1.0";
			GameObject battleObj = Obj("SingleDeathM");
			SinglePhotonManager battle = Scripted<SinglePhotonManager>(battleObj);
			battle.GameRule = "DeathM";
			battle.StageName = "StoneSquare";
		}
	}
}
