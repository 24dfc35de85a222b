/*
 * Spawns the level's enemies around the player. Awake fills spawn_Points from the four region
 * arrays, in an order chosen by level, before Start runs. Start then spawns a fixed set of prefabs
 * for the current level, one of each. Every prefab is placed through RandomNavSphere at a NavMesh
 * point within 75 units of the player.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

public class LevelConfigurationManager : SingletonForScripts<LevelConfigurationManager> {
    public GameObject super_villian_thunderman;
    public GameObject super_villian_robot;

    public GameObject Soldier;

    public GameObject FiringRobot;

    public GameObject PoliceCar;
    public GameObject CarRobo;

    public GameObject Heli;

    public GameObject[] arrFightingRobots;

    private Transform[] points_array;

    [ReadOnly]
    public List<Transform> spawn_Points;

    private int j;

    public Transform[] PointsRegion1;
    public Transform[] PointsRegion2;
    public Transform[] PointsRegion3;
    public Transform[] PointsRegion4;

    void Awake()
    {
        //Initialize the list

        spawn_Points = new List<Transform>();
        AddPointsToListLevelProiortyBased();
    }

    void Start()
    {
        j = 0;

        InstantiateLevelData();
    }

    void InstantiateLevelData()
    {
        // currentLevel + 1 > 5 means currentLevel is 5 or more, which spawns four prefabs. Levels
        // 2, 3 and 4 have their own sets, and levels 0 and 1 spawn nothing here.
        if (UserPrefs.currentLevel + 1 > 5)
        {
            InstantiateMultipleObject(PoliceCar, spawn_Points, 1);
            InstantiateMultipleObject(super_villian_robot, spawn_Points, 1);
            InstantiateMultipleObject(CarRobo, spawn_Points, 1);
            InstantiateMultipleObject(FiringRobot, spawn_Points, 1);
        }

        if (UserPrefs.currentLevel == 2)
        {
            InstantiateMultipleObject(FiringRobot, spawn_Points, 1);
            InstantiateMultipleObject(super_villian_robot, spawn_Points, 1);
        }

        if (UserPrefs.currentLevel == 3)
        {
            InstantiateMultipleObject(FiringRobot, spawn_Points, 1);
            InstantiateMultipleObject(PoliceCar, spawn_Points, 1);
            InstantiateMultipleObject(super_villian_robot, spawn_Points, 1);
        }

        

        if (UserPrefs.currentLevel == 4)
        {
            InstantiateMultipleObject(FiringRobot, spawn_Points, 1);
            InstantiateMultipleObject(CarRobo, spawn_Points, 1);
            InstantiateMultipleObject(super_villian_robot, spawn_Points, 1);

        }
    }

    /// <summary>
    /// Copies the list to an array and spawns at the given index; an index outside the list throws.
    /// </summary>
    void InstantiateSingleObject(GameObject obj, List<Transform> list, int index)
    {
        points_array = list.ToArray();
        Instantiate(obj, points_array[index].position, Quaternion.identity);
    }

    void InstantiateMultipleObject(GameObject obj, List<Transform> list, int number)
    {
        
        for (int i = 0; i < number; i++)
        {
            // A mask of -1 lets SamplePosition search every NavMesh area.
            Instantiate(obj, RandomNavSphere(SingletonForScripts<References>.Instance.player.position, 75, -1), Quaternion.identity);
        }

    }

    //Adds points from an array to the spawn list
    void AddPointsToList(List<Transform> list, Transform[] array)
    {

        for (int i = 0; i < array.Length; i++)
        {
            list.Add(array[i]);
        }


    }
    /// <summary>
    /// Picks a random point inside a sphere of radius dist around origin, then snaps it to the
    /// nearest NavMesh point within dist on the areas of layermask. With dist 75, both the scatter
    /// and the search radius are 75.
    /// </summary>
    public Vector3 RandomNavSphere(Vector3 origin, float dist, int layermask)
    {
       
        Vector3 randDirection = Random.insideUnitSphere * dist;
    
        randDirection += origin;
    
        NavMeshHit navHit;
    
        NavMesh.SamplePosition(randDirection, out navHit, dist, layermask);
    
        return navHit.position;
    }

    void AddPointsToListLevelProiortyBased()
    {
        // Tiers use the displayed level, currentLevel + 1. Levels 1–5 use regions 1, 4, 2, 3; 6–10
        // use 2, 3, 1, 4; 11–19 use 3, 2, 4, 1; 20 and above use 4, 1, 3, 2. Example: currentLevel
        // 7 is level 8, so the order is 2, 3, 1, 4.
        if (UserPrefs.currentLevel + 1 <= 5)
        {
            AddPointsToList(spawn_Points, PointsRegion1);
            AddPointsToList(spawn_Points, PointsRegion4);
            AddPointsToList(spawn_Points, PointsRegion2);
            AddPointsToList(spawn_Points, PointsRegion3);
        }
        else if (UserPrefs.currentLevel + 1 >= 6 && 
                 UserPrefs.currentLevel + 1 <= 10)
        {
            AddPointsToList(spawn_Points, PointsRegion2);
            AddPointsToList(spawn_Points, PointsRegion3);
            AddPointsToList(spawn_Points, PointsRegion1);
            AddPointsToList(spawn_Points, PointsRegion4);
        }
        else if (UserPrefs.currentLevel + 1 >= 11 &&
                 UserPrefs.currentLevel + 1 <= 19)
        {
            AddPointsToList(spawn_Points, PointsRegion3);
            AddPointsToList(spawn_Points, PointsRegion2);
            AddPointsToList(spawn_Points, PointsRegion4);
            AddPointsToList(spawn_Points, PointsRegion1);
        }
        else if (UserPrefs.currentLevel + 1 >= 20)
        {
            AddPointsToList(spawn_Points, PointsRegion4);
            AddPointsToList(spawn_Points, PointsRegion1);
            AddPointsToList(spawn_Points, PointsRegion3);
            AddPointsToList(spawn_Points, PointsRegion2);
        }
    }
}
