using UnityEngine;

/// <summary>
/// The character's parts that Delete_Save shows again or recolours.
/// </summary>
public class GameManager : MonoBehaviour
{
    public GameObject Eyes;
    public GameObject Mouth;
    public GameObject CharacterBodyColor;
}
