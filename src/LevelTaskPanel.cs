/*
 * Inspector-assigned holder of the NGUI widgets for a level task panel: a finished marker plus
 * lists of task labels, task pictures, token icons and token counts. Start and Update do nothing.
 */
using System.Collections.Generic;
using UnityEngine;

public class LevelTaskPanel : MonoBehaviour
{
    public UITexture IsFinished;
    public List<UILabel> TaskStrs;
    public List<UITexture> TaskPics;
    public List<UITexture> tokenPic;
    public List<UILabel> tokenCounts;



    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
  
}
