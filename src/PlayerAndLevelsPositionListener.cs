/*
 * Places the Player-tagged object at a per-level spawn point taken from the children of
 * player_position_parent, in hierarchy order.
 */
using UnityEngine;

public class PlayerAndLevelsPositionListener : MonoBehaviour {
    Transform[] player_position_per_level;
    public Transform player_position_parent;
    Transform player;

    public void SetStart()
    {
       GetPositions();
       player = GameObject.FindWithTag("Player").transform;
       // UserPrefs.currentLevel indexes that child order, so level 2 picks the third child.
       Transform startPoint = player_position_per_level[UserPrefs.currentLevel];
       player.position = startPoint.position;
       player.rotation = Quaternion.Euler(startPoint.eulerAngles);
    }

    void GetPositions()
    {
        player_position_per_level = new Transform[player_position_parent.childCount];
        for(int i=0; i<player_position_parent.childCount;i++)
        {
            player_position_per_level[i] = player_position_parent.GetChild(i);
        }
    }

}
