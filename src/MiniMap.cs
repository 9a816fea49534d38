using UnityEngine;

/// <summary>
/// The HUD's minimap; the scripts only hold it (the small-screen layout switches it off).
/// </summary>
public class MiniMap : MonoBehaviour
{
}
