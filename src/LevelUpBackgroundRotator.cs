using UnityEngine;

/// <summary>
/// レベルアップダイアログの背景画像を回転させます。
/// </summary>
public class LevelUpBackgroundRotator : MonoBehaviour
{
  /// <summary>
  /// 回転速度。
  /// </summary>
  public float angularSpeed = 60f;

  void Update()
  {
    // Angle derives from absolute time, so at 60 deg/s the background is at 120 degrees after 2 s.
    transform.rotation = Quaternion.AngleAxis(angularSpeed * Time.time, Vector3.forward);
  }
}
