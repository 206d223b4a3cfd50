using UnityEngine;

/// <summary>
/// Holds the level's grid: a cell is 1 where a block stands and 0 where it does not.
/// </summary>
public class Summoner : MonoBehaviour
{
    public int[,] Map = new int[20, 20];
}
