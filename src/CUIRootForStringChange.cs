/*
 * Localizes every Text under this object, inactive ones included, by looking up each Text's object
 * name in the uistring table. Start runs it once, and ChangeLanguage can run it again.
 */
using UnityEngine;
using UnityEngine.UI;

public class CUIRootForStringChange : MonoBehaviour
{

    void Start()
    {

        ChangeLanguage();

    }

    public void ChangeLanguage()
    {
        Text[] texts = gameObject.GetComponentsInChildren<Text>(true);

        for (int i = 0; i < texts.Length; i++)
        {
            string str = CResourceManager.Instance["uistring"][texts[i].name];

            // A null lookup leaves that Text's current content unchanged.
            if (str != null)
            {
                texts[i].text = str;
            }
        }
    }
}
