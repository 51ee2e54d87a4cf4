/*
 * Per-level data that LevelSelection.onLevelClick copies into GameManager before loading.
 */
using UnityEngine;

public class LevelId : MonoBehaviour
{
    public int Id;
    public int CharacterId;
}
