using UnityEngine;

/// <summary>
/// The player's cell: x is world x, y is world z.
/// </summary>
public class PlayerController : MonoBehaviour
{
    public Vector2 Pos;
}
