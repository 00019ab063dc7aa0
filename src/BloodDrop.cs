/// <summary>
/// Adds no members, so it behaves exactly as BloodShoot.
/// </summary>
public class BloodDrop : BloodShoot{
}
