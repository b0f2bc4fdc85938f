using UnityEngine;
using UnityEngine.UI;

public class HistoryPageRender : ARender
{



    // Use this for initialization
    void Start()
    {
        // Fills the canvas width less a 50 unit margin.
        GetComponent<LayoutElement>().preferredWidth = GetComponentInParent<Canvas>().GetComponent<RectTransform>().sizeDelta.x - 50;
    }

    // Update is called once per frame
    void Update()
    {

    }
}
