/*
 * Holds one cage item's type, id, number, price and unlock level as an asset.
 */
using UnityEngine;

/// <summary>
/// ケージアイテムのメタデータ情報。
/// </summary>
public class CageItemMetadata : ScriptableObject
{
  public string type;

  public string id;

  public int number;

  public int price;

  public int unlockLevel;
}
