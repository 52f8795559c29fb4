using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// SNSシェアダイアログ。
/// </summary>
public class SNSDialog : MonoBehaviour
{
  /// <summary>
  /// ダイアログのタイトル。
  /// </summary>
  public UILabel titleLabel;

  /// <summary>
  /// メッセージ。
  /// </summary>
  public UILabel textLabel;

  /// <summary>
  /// タイトル。
  /// </summary>
  public string title
  {
    get { return titleLabel.text; }
    set { titleLabel.text = value; }
  }

  /// <summary>
  /// メッセージ。
  /// </summary>
  public string text
  {
    get { return textLabel.text; }
    set { textLabel.text = value; }
  }

  /// <summary>
  /// Filled in Awake from all child buttons, so Init must be called after Awake.
  /// </summary>
  SNSButton[] _snsButtons;

  /// <summary>
  /// Skips buttons destroyed since Awake, using Unity's overloaded null test.
  /// </summary>
  IEnumerable<SNSButton> existingSNSButtons
  {
    get
    {
      foreach (var button in _snsButtons)
        if (button)
          yield return button;
    }
  }

  /// <summary>
  /// SNSに表示する文書と画像を指定します。
  /// </summary>
  /// <param name="text">文字列。</param>
  /// <param name="image">画像。</param>
  public void SetSNSMessage(string text, Texture2D image)
  {
    // Applies the same text and image to every remaining share button.
    foreach (var button in existingSNSButtons)
    {
      button.message = text;
      button.texture = image;
    }
  }

  /// <summary>
  /// 全ての情報を設定して初期化します。
  /// </summary>
  /// <param name="title">ダイアログのタイトル。</param>
  /// <param name="mainText">メインのテキスト。</param>
  /// <param name="snsMessage">SNSへ送る文。</param>
  /// <param name="snsImage">SNSへ送る画像。</param>
  public void Init(string title, string mainText, string snsMessage, Texture2D snsImage)
  {
    // Sets labels and share content in one call; both texts overwrite the label values.
    titleLabel.text = title;
    textLabel.text = mainText;
    foreach (var button in existingSNSButtons)
    {
      button.message = snsMessage;
      button.texture = snsImage;
    }
  }

  void Awake()
  {
    _snsButtons = gameObject.GetComponentsInChildren<SNSButton>();
  }
}
