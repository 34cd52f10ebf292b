/*
 * Builds the zombie parts of the host's scenes from code. RegisterMore2 registers the NormalZombie
 * prefab and then hands on to RegisterSingle. Zombie fits out both that prefab and the big
 * PregnantZombie with sounds, health, physics, a network view and two arms made by Arm.
 * ZombieStage lays out one LostHospital area and uses Zone for its two trigger circles, each of
 * which carries a slider.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
	static partial class Scenes
	{
		static partial void RegisterMore2()
		{
			Prefab("NormalZombie", go => Zombie(go, Add<NormalZombie>(go), true), true);
			RegisterSingle();
		}

		static partial void RegisterSingle();

		/// <summary>A zombie: tag and layer Zombie, its HP, and two arm colliders that hit either team.</summary>
		static void Zombie(GameObject go, PregnantZombie ai, bool normal)
		{
			go.tag = "Zombie";
			go.layer = Layer("Zombie");
			ai.WalkSpeed = normal ? 2 : 1.5f;
			ai.CrySound = Clip("Cry");
			ai.SwingSound = Clip("Swing");
			ai.FullSwingSound = Clip("FullSwing");
			ZombieHP hp = Add<ZombieHP>(go);
			hp.isNormal = normal;
			// For the big zombie, the component is the PregnantZombie added in ZombieStage rather
			// than a NormalZombie, so this cast leaves ZombieScript null.
			hp.ZombieScript = ai as NormalZombie;
			// Only the big zombie gets a plHP of 300; a normal zombie keeps whatever value
			// ZombieHP starts with.
			if (!normal) hp.plHP = 300;
			hp.KillLabel = KillLabel();
			hp.DeadBody = Body();
			Add<Rigidbody2D>(go);
			Add<CircleCollider2D>(go).radius = 0.5f;
			Add<Animator>(go);
			Add<AudioSource>(go);
			// Observing the transform is what makes PhotonNetwork.SendSerialized send this
			// zombie's state, because that method skips views that observe nothing.
			View(go).observed.Add(go.transform);
			ai.RightArmCollider = Arm("RightArm", go, 0.4f);
			ai.LeftArmCollider = Arm("LeftArm", go, -0.4f);
		}

		static GameObject Arm(string name, GameObject zombie, float x)
		{
			GameObject arm = Obj(name, zombie, false);
			arm.transform.localPosition = new Vector3(x, 0.6f, 0);
			arm.layer = Layer("Zombie");
			Nife nife = Add<Nife>(arm);
			nife.targetTeam = "Zombie";
			nife.Damage = 10;
			nife.Blood = Blank("Blood");
			nife.Dust = Blank("Dust");
			Add<CircleCollider2D>(arm).radius = 0.4f;
			return arm;
		}

		static Slider Zone(GameObject stage, string name, Vector3 at)
		{
			GameObject zone = Obj(name, stage);
			zone.transform.localPosition = at;
			CircleCollider2D area = Add<CircleCollider2D>(zone);
			area.radius = 1;
			area.isTrigger = true;
			View(zone);
			return Bar(name + "Slider", zone);
		}

		/// <summary>
		/// LostHospital area a: spawners 2a to 2a+2, a zone raising the level to 2a+1, a wall raising it
		/// to 2a+2, and the exit to the next area (99 after the last); the big zombie waits in the last.
		/// </summary>
		static partial void ZombieStage(GameObject stage, int area)
		{
			// Example: area 1 gives spawners 2, 3 and 4, a zone that sets level 3, a wall that
			// sets level 4 and an exit to area 2. Area 2 gives spawners 4 to 6 and exits to 99.
			// Neighbouring areas therefore share one spawner number.
			int level = 2 * area;
			Vector3[] spawners = { new Vector3(0, 8, 0), new Vector3(0, -8, 0), new Vector3(8, 0, 0) };
			for (int i = 0; i < 3; i++)
			{
				GameObject spawner = Obj("ZombieSpawn" + (level + i), stage);
				spawner.transform.localPosition = spawners[i];
				Scripted<ZombieSpawn>(spawner).ZombieSpawnNum = level + i;
			}
			Slider zoneSlider = Zone(stage, "ZombieGimic", new Vector3(-3, 3, 0));
			// The gimic goes on the zone object, reached as the slider's parent, so it sits beside
			// the zone's trigger collider.
			ZombieGimic gimic = Add<ZombieGimic>(zoneSlider.transform.parent.gameObject);
			gimic.m_slider = zoneSlider;
			gimic.maxValue = 2;
			gimic.SetZombieStatus = level + 1;

			GameObject wall = Obj("Wall", stage);
			wall.tag = "BrokableObjects";
			wall.layer = Layer("Stage");
			wall.transform.localPosition = new Vector3(3, 3, 0);
			Add<CircleCollider2D>(wall).radius = 1;
			Scripted<WallHp>(wall).SetZombieStatus = level + 2;

			Slider exitSlider = Zone(stage, "Exit", new Vector3(-3, -3, 0));
			ZombieNextScene exit = Add<ZombieNextScene>(exitSlider.transform.parent.gameObject);
			exit.m_slider = exitSlider;
			exit.maxValue = 2;
			// Areas 0 and 1 lead to the next area, and area 2 or higher leads to scene 99.
			exit.ZombieScene = area < 2 ? area + 1 : 99;

			// Only area 2 and above gets the big zombie, placed above the spawners at local (0,
			// 12).
			if (area < 2) return;
			GameObject big = Obj("PregnantZombie", stage);
			big.transform.localPosition = new Vector3(0, 12, 0);
			Zombie(big, Add<PregnantZombie>(big), false);
		}
	}
}
