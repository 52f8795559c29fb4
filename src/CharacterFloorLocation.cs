/*
 * Unity component that only stores one public integer, current, settable from the inspector.
 */
using UnityEngine;


public class CharacterFloorLocation : MonoBehaviour {
    public int current;
}
