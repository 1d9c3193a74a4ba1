using System.Collections.Generic;
using strange.extensions.pool.api;
using UnityEngine;

/// <summary>
/// Hands out a returned instance first, else a new copy of the prefab.
/// </summary>
public class GameObjectPool : IPool<GameObject>
{
    private readonly GameObject _prefab;
    private readonly Stack<GameObject> _instances = new Stack<GameObject>();

    public GameObjectPool(GameObject prefab)
    {
        _prefab = prefab;
    }

    public GameObject GetInstance()
    {
        if (_instances.Count == 0)
            return Object.Instantiate(_prefab);

        var instance = _instances.Pop();
        instance.SetActive(true);
        return instance;
    }

    public void ReturnInstance(GameObject instance)
    {
        instance.SetActive(false);
        _instances.Push(instance);
    }
}
