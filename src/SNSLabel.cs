/*
 * Shows its game object only when the SNS reward check reads True or Error; this is checked once,
 * in Awake.
 */
using UnityEngine;

public class SNSLabel : MonoBehaviour
{
    private void Awake()
    {
        var snsReward = AdControllerChecker.finder.cached.snsReward;

        // SNS 報酬の設定がオンもしくはエラーなら「↓SNS↓」を表示する。
        var active = snsReward == AdControllerRequest.Result.True || snsReward == AdControllerRequest.Result.Error;
        this.gameObject.SetActive(active);
    }
}
