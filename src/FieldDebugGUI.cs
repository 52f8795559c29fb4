using UnityEngine;

/// <summary>
/// Empty MonoBehaviour; it carries no fields or logic.
/// </summary>
public class FieldDebugGUI : MonoBehaviour
{
}
