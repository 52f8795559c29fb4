using System;

/// <summary>
/// キャラクターのアニメーション定義。
/// </summary>
[Serializable]
public class CharacterAnimationGroup
{
  /// <summary>
  /// アニメーションの名前。
  /// </summary>
  public string name;

  /// <summary>
  /// アニメーションの定義。
  /// </summary>
  public AnimationOnAtlas[] animations;
}
