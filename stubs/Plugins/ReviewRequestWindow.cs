// Stand-in for the review request plugin (ReviewRequestWindow, ReviewRequestContext): Show prints the window's
// texts and it stays open until the host or a test gives the user's answer with Answer.
using System;
using UnityEngine;

public class ReviewRequestContext
{
    public string title, message, rate, remind, decline;
}

public static class ReviewRequestWindow
{
    public enum UserResponse { Yes, Later, Never }

    static Action<UserResponse> _callback;

    static ReviewRequestWindow()
    {
        EngineLoop.resetting += () => _callback = null;
    }

    public static bool isOpen
    {
        get { return _callback != null; }
    }

    public static void Show(ReviewRequestContext context, Action<UserResponse> callback)
    {
        _callback = callback;
        Debug.Log(string.Format("ReviewRequestWindow: {0} / {1} [{2}] [{3}] [{4}]",
            context.title, context.message, context.rate, context.remind, context.decline));
    }

    /// <summary>Host/test: the user answers the open window.</summary>
    public static void Answer(UserResponse response)
    {
        var callback = _callback;
        if (callback == null) return;
        _callback = null;
        Debug.Log("ReviewRequestWindow: answered " + response + ".");
        callback(response);
    }
}
