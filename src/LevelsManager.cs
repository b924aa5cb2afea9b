/*
 * A singleton that maps level ids to Resources paths in levelsPrefabs and loads the prefabs. Sync
 * loads return the prefab directly. The coroutine versions wait for the async request and then
 * hand the prefab to GameManager.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelsManager : MonoBehaviour
{
  public static LevelsManager Instance { get; private set; }

  public string[] levelsPrefabs; 

  void Awake()
  {
    // The first instance to wake becomes Instance; later ones do not replace it.
    if(Instance == null)
    {
      Instance = this;
    }
  }

  /// <summary>
  /// The id indexes levelsPrefabs directly; the result is null if the asset is missing or is not a
  /// GameObject.
  /// </summary>
  public GameObject GetLevelById(int id)
  {
    return Resources.Load(levelsPrefabs[id]) as GameObject;
  }

  public GameObject LoadNextLevelSync(int id)
  {
    return Resources.Load(levelsPrefabs[id]) as GameObject;
  }

  /// <summary>
  /// Must be run with StartCoroutine; yielding the request waits until loading finishes.
  /// </summary>
  public IEnumerator LoadNextLevel(int id)
  {
    ResourceRequest request = Resources.LoadAsync(levelsPrefabs[id]);

    yield return request;

    GameManager.Instance.SetNextLevel(request.asset as GameObject);
  }

  public IEnumerator LoadLevel(int id)
  {
    ResourceRequest request = Resources.LoadAsync(levelsPrefabs[id]);

    yield return request;

    // Reports the loaded prefab with its id, passing false as the third argument.
    GameManager.Instance.CompleteLevelLoading(id, request.asset as GameObject, false);
  }
}
