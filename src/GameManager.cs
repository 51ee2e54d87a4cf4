/*
 * Holds game-wide settings and progress in one instance made on first access, from which the steam
 * and tissue steps read tatooId.
 */
using UnityEngine;

public class GameManager
{

	

	private GameManager ()
	{

	}

	private static GameManager instance;

	public static GameManager Instance {
		get {
			if (instance == null) {
				instance = new GameManager ();
			}
			return instance;
		}
	}

	public int point;
	public int tatooId;
	public int LevelId;
	public int LastLevel;
	public int CharacterId;
	public bool showAd;
	public bool isMute;
	public bool isHome;
	public bool isFirst = true;
}
