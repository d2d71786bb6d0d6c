/*
 * An editor menu action that replaces every child of this object with a fresh copy of Prefab,
 * keeping each child's position and rotation.
 */
using UnityEngine;



public class ReplaceObjects : MonoBehaviour
{
    public GameObject Prefab;
    
    [ContextMenu("ReplaceObject")]
    public void ReplaceObjectsInParent()
    {
        // Children are collected first because destroying them while walking childCount would
        // shift the indices.
        GameObject[] oldPrefabs = new GameObject[transform.childCount];
        for (int i = 0; i < transform.childCount; i++)
        {
            oldPrefabs[i] = transform.GetChild(i).gameObject;
        }

        int number = oldPrefabs.Length;
        // The count is fixed beforehand, so the newly added copies, which are appended as
        // children, are not processed again.
        for (int i = 0; i < number; i++)
        {
            Transform prefabTransform = oldPrefabs[i].transform;
            GameObject newPrefab = Instantiate(Prefab, prefabTransform.position, prefabTransform.rotation);
            // The copy is parented after it is created at the old child's world pose, so that pose
            // is kept.
            newPrefab.transform.parent = transform;
            DestroyImmediate(oldPrefabs[i]);
        }
    }
}
