using UnityEngine;

/// <summary>
/// The type of MainMenuCode.MenuManager. Nothing calls it.
/// </summary>
public class MainMenuManager : MonoBehaviour
{
}
