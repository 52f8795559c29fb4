/*
 * Describes one character as an asset. Its id builds three localization keys. Its animation groups
 * are found by name, and one animation in a group is picked at random. Instances sort by evolution
 * level. IsLoopAnimation and CanEvolve return false here, and subclasses may override them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// キャラクターの基本情報。
/// </summary>
public class CharacterMetadata : ScriptableObject, IComparable<CharacterMetadata>
{
  /// <summary>
  /// キャラクターの識別子。
  /// </summary>
  public string id;

  /// <summary>
  /// 番号。
  /// </summary>
  public int number;

  /// <summary>
  /// アニメーションの定義。
  /// </summary>
  public CharacterAnimationGroup[] animationGroups;

  /// <summary>
  /// 進化レベル。
  /// </summary>
  public int evolutionLevel = 1;

  public string fullDisplayNameLocalizationKey
  {
    // The id is put into a fixed pattern, so id "A" gives "Hamster_A_FULL_NAME"; the short-name
    // and description keys follow the same pattern.
    get { return string.Format("Hamster_{0}_FULL_NAME", id); }
  }

  public string shortDisplayNameLocalizationKey
  {
    get { return string.Format("Hamster_{0}_SHORT_NAME", id); }
  }

  public string descriptionLocalizationKey
  {
    get { return string.Format("Hamster_{0}_DESCRIPTION", id); }
  }

  /// <summary>
  /// 比較。
  /// </summary>
  /// <param name="other">比較対象。</param>
  /// <returns>評価値。</returns>
  public virtual int CompareTo(CharacterMetadata other)
  {
    // Orders by evolution level, lowest first, and two characters on the same level compare as 0;
    // a null other throws, because its field is read directly.
    return evolutionLevel.CompareTo(other.evolutionLevel);
  }

  /// <summary>
  /// アニメーショングループを取得します。
  /// </summary>
  /// <param name="type">アニメーションの種類。</param>
  /// <returns>アニメーショングループ。</returns>
  public virtual CharacterAnimationGroup GetAnimationGroup(string type)
  {
    // The name must match exactly; if two groups share a name the earlier one wins, and with no
    // match the result is null.
    return animationGroups.FirstOrDefault(g => g.name == type);
  }

  /// <summary>
  /// 指定の種類に属するアニメーションの候補からランダムにアニメーションを選択します。
  /// </summary>
  /// <param name="type">アニメーションの種類。</param>
  /// <returns>アニメーション情報。</returns>
  public virtual AnimationOnAtlas GetRandomAnimation(string type)
  {
    var group = GetAnimationGroup(type);
    if (group == null)
    {
      Debug.LogError(string.Format("Animation group of type `{0}' not found!", type), this);
      return null;
    }
    if (group.animations.Length <= 0)
    {
      Debug.LogError(string.Format("Animation group of type `{0}' has not animation!", type), this);
      return null;
    }
    return ChooseOne(group.animations);
  }

  /// <summary>
  /// 指定のアニメーション種別のアニメーションがループするかどうかを取得します。
  /// </summary>
  /// <param name="type">アニメーションの種類。</param>
  /// <returns>ループするかどうか。</returns>
  public virtual bool IsLoopAnimation(string type)
  {
    return false;
  }

  /// <summary>
  /// 進化可能かどうか。
  /// </summary>
  /// <returns>進化できれば true。</returns>
  public virtual bool CanEvolve(EvolutionRequirements requirements)
  {
    return false;
  }

  static T ChooseOne<T>(IList<T> list)
  {
    // The upper bound of the int Random.Range is exclusive, so for a count of 3 the index is 0, 1
    // or 2; an empty list gives default(T).
    return list.Count <= 0 ? default(T) : list[UnityEngine.Random.Range(0, list.Count)];
  }
}
