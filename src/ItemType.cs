/// <summary>
/// Lists item kinds: default, none, log or barrel delivery, and zombie kill.
/// </summary>
public enum ItemType {
  Default,
  No,
  LogDelivery,
  BarrelDelivery,
  KillZombie
}
