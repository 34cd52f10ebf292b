/// <summary>
/// The common zombie that ZombieSpawn makes. It runs the PregnantZombie AI; ZombieHP slows it
/// through WalkSpeed.
/// </summary>
public class NormalZombie : PregnantZombie {
}
