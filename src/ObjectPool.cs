/*
 * Keeps a list of inactive instances for each prefab, so scene code can reuse objects instead of
 * creating them. Start fills the lists and names each copy after its prefab. In the main game it
 * then asks MainGameInit to load the scene, so floor items can come from the pool. Objects are
 * taken from the front of a list by prefab name or tag. They are returned by name or tag, which
 * deactivates them, parents them under a container and moves them aside.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class ObjectPool : MonoBehaviour
{
	MainGameInit mg;
    #region Field
    public static ObjectPool instance;
    public int defaultBufferAmount = 3;
    public List<string> objectName;
    public GameObject[] objectPrefabs;
    public List<GameObject>[] pooledObjects;
    public int[] amountToBuffer;
    protected GameObject containerObject;
    #endregion

    System.Random ran = new System.Random();

	#region Awake()
	void Awake()
	{
		// The static instance points to the most recently awakened pool.
		instance = this;
	}
    #endregion

	#region Start()
	void Start()
	{
		if (Common.loadName == "MainGame")
		{
			mg = mg != null ? mg : GameObject.Find("MainGame").GetComponent<MainGameInit>();
		}
        for (int i = 0; i < objectPrefabs.Length; i++)
        {
            // Names are appended in prefab order; lookups pair objectName[i] with
            // pooledObjects[i].
            objectName.Add(objectPrefabs[i].name);
        }
        // Pooled objects are parented under a new root object that carries this object's name.
        containerObject = new GameObject(gameObject.name);

		pooledObjects = new List<GameObject>[objectPrefabs.Length];

		int prefabIndex = 0;
		foreach (GameObject objectPrefab in objectPrefabs)
		{
			pooledObjects[prefabIndex] = new List<GameObject>();

			int bufferAmount;

			// amountToBuffer[i] sets the count for prefab i; prefabs past its end get
			// defaultBufferAmount. For example, with 4 prefabs and two counts, prefabs 2 and 3 get
			// 3 each.
			if (prefabIndex < amountToBuffer.Length)
				bufferAmount = amountToBuffer[prefabIndex];
			else
				bufferAmount = defaultBufferAmount;

			for (int n = 0; n < bufferAmount; n++)
			{
				GameObject newObj = Instantiate(objectPrefab) as GameObject;
				// The copy is named after its prefab so that AddPoolObject can match it.
				newObj.name = objectPrefab.name;
				AddPoolObject(newObj);
			}

			prefabIndex++;
		}
		// Only the object named ObjectPool calls LoadSence, and only when roadSet is false;
		// otherwise MainGameInit.Init has already called GameInit.Init.
		if (gameObject.name == "ObjectPool" && !Common.roadSet && Common.loadName == "MainGame")
		{
			mg.LoadSence();
		}
	}
    #endregion


    /// <summary>
    /// Returns the front object of the first prefab whose name matches. When that list is empty and
    /// onlyPooled is false, it creates a new unparented instance with "(Clone)" cut from its name,
    /// so it can be returned by name later. Returns null if nothing matches, or if the list is
    /// empty and onlyPooled is true.
    /// </summary>
    public GameObject GetObjectForType(string objectType, bool onlyPooled)
	{
		for (int i = 0; i < objectPrefabs.Length; i++)
		{
			if (objectName[i] == objectType)
			{
				if (pooledObjects[i].Count > 0)
				{
					GameObject pooledObject = pooledObjects[i][0];
					pooledObjects[i].RemoveAt(0);
					//添加出对象池修改
					pooledObject.SetActive(true);
					return pooledObject;
				}
				else if (!onlyPooled)
				{
					GameObject rt = Instantiate(objectPrefabs[i]) as GameObject;
					rt.name = rt.name.Split('(')[0];
					return rt;
				}
				break;
			}
		}
		return null;
	}

	/// <summary>
	/// Works like GetObjectForType but picks the first prefab whose tag matches.
	/// </summary>
	public GameObject GetObjectForTag(string objectType, bool onlyPooled)
	{
		for (int i = 0; i < objectPrefabs.Length; i++)
		{
			GameObject prefab = objectPrefabs[i];
			if (prefab.CompareTag(objectType))
			{
				if (pooledObjects[i].Count > 0)
				{
					GameObject pooledObject = pooledObjects[i][0];
					pooledObjects[i].RemoveAt(0);
					//添加出对象池修改
					pooledObject.SetActive(true);
					return pooledObject;
				}
				else if (!onlyPooled)
				{
					GameObject rt = Instantiate(objectPrefabs[i]) as GameObject;
					rt.name = rt.name.Split('(')[0];
					return rt;
				}
				break;
			}
		}
		return null;
	}
	public List<string> GetNamesForTag(string objectTag)
	{
		List<string> names = new List<string>();
		for (int i = 0; i < objectPrefabs.Length; i++)
		{
			GameObject prefab = objectPrefabs[i];
			if (prefab.CompareTag(objectTag))
			{
				names.Add(prefab.name);
			}
		}
		return names;
	}
	/// <summary>
	/// An object whose name matches no prefab is left unchanged.
	/// </summary>
	public void AddPoolObject(GameObject obj)
	{
		for (int i = 0; i < objectPrefabs.Length; i++)
			if (objectName[i] == obj.name)
		    {
                obj.SetActive(false);
                obj.transform.SetParent(containerObject.transform);
                obj.transform.position = new Vector3(3, 3, -6f);
                pooledObjects[i].Add(obj);
			    return;
			}
	}

    /// <summary>
    /// 通过tag添加对象池
    /// </summary>
    /// <param name="obj"></param>
    public void AddPoolObjectbyTag(GameObject obj)
    {
        // The first prefab with the same tag receives the object, so when several prefabs share a
        // tag, every return goes to the earliest one's list.
        for (int i = 0; i < objectPrefabs.Length; i++)
            if (objectPrefabs[i].CompareTag(obj.tag))
            {
                obj.SetActive(false);
                obj.transform.SetParent(containerObject.transform);
                obj.transform.position = new Vector3(3, 3, -6f);
                pooledObjects[i].Add(obj);
                return;
            }
    }
}
