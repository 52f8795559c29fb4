/*
 * Runs one remote yes/no check per instance. Create builds a dedicated GameObject carrying the
 * component. Start sends the name, type and version as query parameters and reports the outcome
 * once through the finished event. The handler attached in Create passes the result to the
 * caller's callback and then destroys the GameObject. The result stays None until the request
 * finishes.
 */
using UnityEngine;
using System.Collections;
using System;

public class AdControllerRequest : MonoBehaviour
{
    public enum Result
    {
        None,
        True,
        False,
        Error,
    }

    string _name;
    string _type;
    string _version;

    /// <summary>
    /// Only Create sets this, so a component added any other way reports Error from Start without
    /// sending anything.
    /// </summary>
    bool _created;
    Result _result;

    public event EventHandler finished;

    public Result result
    {
        get { return _result; }
    }

    public static AdControllerRequest Create(string name, string type, string version, Action<Result> onFinished)
    {
        var go = new GameObject("Ad Controller Request");
        var instance = go.AddComponent<AdControllerRequest>();

        instance._name = name;
        instance._type = type;
        instance._version = version;
        instance._created = true;

        instance.finished += (sender, e) =>
        {
            var request = (AdControllerRequest)sender;
            onFinished(request.result);
            // Destroying the host GameObject ends the request, so each instance reports its result
            // at most once.
            Destroy(go);
        };

        return instance;
    }

    protected virtual void OnFinished(EventArgs e)
    {
        if (finished != null)
        {
            finished(this, e);
        }
    }

    IEnumerator Start()
    {
        // 初期化されていない場合はErrorを返す
        if (!_created)
        {
            _result = Result.Error;
            OnFinished(EventArgs.Empty);
            yield break;
        }

        // 判定をリクエストする
        string url = string.Format("http://adcontroller.example/wadctrl.php?name={0}&type={1}&version={2}", _name, _type, _version);

        using (var www = new WWW(url))
        {
            yield return www;

            // 通信はエラーか
            bool isError = !string.IsNullOrEmpty(www.error);
            // A transport error becomes Error; otherwise a body of exactly "1" gives True and any
            // other body, an empty one included, gives False.
            if (isError)
            {
                _result = Result.Error;
                OnFinished(EventArgs.Empty);
                yield break;
            }

            // 判定は成功か
            if (www.text == "1")
            {
                // True
                _result = Result.True;
                OnFinished(EventArgs.Empty);
                yield break;
            }

            // False
            _result = Result.False;
            OnFinished(EventArgs.Empty);
        }
    }
}
