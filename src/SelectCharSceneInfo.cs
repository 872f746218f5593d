/*
 * Serializable holder for a default character ID, which starts at 0.
 */
using UnityEngine;

[System.Serializable]

public class SelectCharSceneInfo  
{

    public int defaultCharID = 0;
    public SelectCharSceneInfo() { }
}
