/// <summary>
/// Names two gizmo shapes, sphere and cube, with ordinals 0 and 1.
/// </summary>
public enum GizmoType {
  Sphere,
  Cube
}
