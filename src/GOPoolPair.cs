/*
 * Pairs a GameObject with a GameObjectPool in one value-type record.
 */
using UnityEngine;
using ProjectStar;

public struct GOPoolPair {
    public GameObject go;
    public GameObjectPool pool;

    public GOPoolPair(GameObject _go, GameObjectPool _pool) {
        go = _go;
        pool = _pool;
    }
}
