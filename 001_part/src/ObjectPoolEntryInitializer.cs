using UnityEngine;

/// <summary>
/// Called by ObjectPool once for each new entry it instantiates, for set-up that is not done
/// another way (such as registering a call back component).
/// </summary>
public interface ObjectPoolEntryInitializer
{
	void initPoolObject(GameObject obj);
}
