using UnityEngine;

public class CCafeManager : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OnClicked()
    {
        // The widget start position is set before the article opens.
        GLink.sharedInstance().setWidgetStartPosition(false, 60);
        GLink.sharedInstance().executeArticle(3);
    }
}
