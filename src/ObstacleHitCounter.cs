/*
 * Keeps a single persistent object holding the last hit obstacle's ID.
 */
using UnityEngine;

public class ObstacleHitCounter : MonoBehaviour
{
    public string lastHitObstacleID;

	void Awake () {
        name = "ObstacleHitCounter";

        DontDestroyOnLoad(gameObject);
		lastHitObstacleID = string.Empty;
    }
}
