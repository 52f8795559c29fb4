/*
 * Shows the level-up dialog for the current character and then asks the settings for an evolution
 * that fits the current requirements. If the result is a different character, it switches to that
 * character and queues an evolution dialog to follow.
 */
using UnityEngine;

public class LevelUpHelper : MonoBehaviour
{
  /// <summary>
  /// レベルアップメッセージを表示し、可能であれば進化も行います。
  /// </summary>
  public void ShowLevelUpDialogAndTryEvolve()
  {
    var characterManager = CharacterManager.finder.cached;
    var levelUpDialogManager = LevelUpDialogManager.finder.cached;
    var settings = AppSettingsManager.cachedSettings;

    // まずは通常通りのレベルアップメッセージを表示
    levelUpDialogManager.ShowDialog(characterManager.current, LevelUpMessageType.LevelUp);

    // 進化可能な形態を探して進化させ、メッセージをキューイング
    var requirements = AppSettingsManager.cachedSettings.GetEvolutionRequirements();
    var evolution = settings.GetEvolution(requirements);
    // Comparing ids keeps a character that is already in the returned form from evolving into it
    // again or showing a second message.
    if (evolution != null && characterManager.current.id != evolution.id)
    {
      characterManager.ChangeCharacter(evolution.id);
      levelUpDialogManager.QueueDialog(evolution, LevelUpMessageType.Evolution);
    }
  }
}
