/// <summary>
/// Shrinks this avatar as it moves horizontally away from the point given to SetTargetPoint,
/// recomputing the scale every frame in Update, and carries a theme row id and an image for other
/// code to fill.
/// </summary>
public class AvatarObject : UnityEngine.MonoBehaviour {
    public UnityEngine.UI.Image image;

    private Google2u.ThemeAvatar.rowIds rowId;

    private UnityEngine.Vector3 targetPoint;
    public void SetTargetPoint(UnityEngine.Vector3 p) {
        this.targetPoint = p;
    }
    public Google2u.ThemeAvatar.rowIds RowId {
        get {
            return this.rowId;
        }
        set {
            this.rowId = value;
        }
    }
    private void Update() {
        // Only x distance counts, and the result is clamped to 0..1. For example, target x 10 and
        // avatar x 5 give 5 / 20 = 0.25, so the scale is 0.75. At 20 or more units away the scale
        // is zero.
        float distanceFactor = UnityEngine.Mathf.Abs(this.targetPoint.x - this.transform.position.x) / 20f;
        distanceFactor = UnityEngine.Mathf.Min(1f, distanceFactor);
        distanceFactor = UnityEngine.Mathf.Max(distanceFactor, 0f);
        this.transform.localScale = UnityEngine.Vector3.one * (1f - distanceFactor);
    }
}
