/// <summary>
/// An enum of six named values, numbered 0 to 5 in declaration order.
/// </summary>
public enum typeControl {
   joisticLeft,
   joisticRight,
   buttonsAutoShot,
   buttonsSimple,
   buttonAutogas,
   joysticStatic
}
