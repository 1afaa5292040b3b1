/*
 * Holds prefabs, sprites and colours assigned to the component and reached through a static
 * instance set in Awake. It also pools copies of prefabs: Get returns an inactive copy if one
 * exists and otherwise makes and records a new one.
 */
using UnityEngine;
using System.Collections.Generic;

public class ReferanceHandler : MonoBehaviour {
    public static ReferanceHandler instance;
    public GameObject debugSprite;


    public GameObject BallPrefab;
    public GameObject FireballTrail;
    public GameObject BombTrail;
    public GameObject BallTrail;

    public GameObject BubbleExplode;

    public GameObject BombExplode;
    public GameObject FireballExplode;

    public GameObject Lightning;

    public Sprite EditorEmpty;

    public Sprite[] Balls;

    public Sprite BallBlock,
         BallIce,
         BallCream,
          BallQuestion,
          BallSpike,
          BallFireball,
          BallBomb;
    public GameObject ScoreText;

    public Color[] TextColor;

    public Sprite[] Star;   



    /// <summary>
    /// Maps each prefab to every copy made from it, whether active or inactive.
    /// </summary>
    Dictionary<GameObject, List<GameObject>> Pool = new Dictionary<GameObject, List<GameObject>>();

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Relies on Awake having run first, since instance is null until then.
    /// </summary>
    public static GameObject Get(GameObject prefab)
    {
        return instance.internalGet(prefab);
    }


    GameObject internalGet(GameObject prefab)
    {
        if (!Pool.ContainsKey(prefab))
        {
            Pool.Add(prefab, new List<GameObject>());
        }
            // Scans from the newest copy. The object returned is not activated here, so a caller
            // that leaves it inactive gets the same object again.
            for (int i = Pool[prefab].Count - 1; i >= 0; i--)
        {
            if (Pool[prefab][i] != null)
            {
                if (!Pool[prefab][i].activeSelf)
                {
                    return Pool[prefab][i];
                }
            }
            else
            {
                // Copies destroyed elsewhere compare equal to null in Unity and are dropped here.
                Pool[prefab].Remove(Pool[prefab][i]);
            }
        }
        // Reached only when no copy is inactive, so the pool grows by one.
        GameObject obj = GameObject.Instantiate(prefab);
        Pool[prefab].Add(obj);
        return obj;
    }


}
