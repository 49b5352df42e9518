/*
 * Every entry is hidden, then each entry whose ID matches is activated, so duplicate IDs all show
 * and an unknown ID hides everything.
 */
using UnityEngine;

public class SantinoHandler : MonoBehaviour
{
    [SerializeField] SantinoData[] santinoDataList;

    public void SetSantino(SantinoID santinoID)
    {
        for (int i = 0; i < santinoDataList.Length; i++)
        {
            santinoDataList[i].santinoObj.SetActive(false);

            if (santinoDataList[i].santinoID == santinoID)
            {
                santinoDataList[i].santinoObj.SetActive(true);
            }
        }
    }
}

[System.Serializable]
public class SantinoData
{
    public SantinoID santinoID;
    public GameObject santinoObj;
}
