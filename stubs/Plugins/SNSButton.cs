// Stand-in for the SNS share button plugin (SNSButton): on OnClick it posts its message and image (printed);
// the post succeeds and OnPostSucceded is raised.
using System;
using UnityEngine;

public class SNSButton : MonoBehaviour
{
    public string message;
    public Texture2D texture;

    public event Action OnPostSucceded;

    void OnClick()
    {
        Debug.Log(string.Format("SNSButton: posted \"{0}\" with image {1}.", message, texture != null ? texture.name : "(none)"));
        if (OnPostSucceded != null) OnPostSucceded();
    }
}
