/// <summary>
/// An empty subclass whose behaviour all comes from BloodShoot.
/// </summary>
public class MetalSplash : BloodShoot{
}
