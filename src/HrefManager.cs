using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI.Extensions;

//// This class manages the all hyperlinks and check what hyperlink the player is clicking.
public class HrefManager : MonoBehaviour
{
    ////This list holds the hyperlink details like hyperlink name, string URL etc.
    public List<HyperLinkDetails> hyperLinkDetails = new List<HyperLinkDetails>();

    void OnEnable()
    {
        //Get the reference of TextPic component and Bind the OnHrefClick method
        gameObject.GetComponent<TextPic>().onHrefClick.AddListener(OnHrefClick);
    }

    private void OnDisable()
    {
        //Get the reference of TextPic component and unbind the OnHrefClick method
        gameObject.GetComponent<TextPic>().onHrefClick.RemoveListener(OnHrefClick);
    }

    ///// This function checks what hyperlink is being clicked, gets its URL and opens the URL in browser.
    private void OnHrefClick(string hrefName)
    {
        Debug.Log("Click on the " + hrefName);

        //Iterate through the hyperLinkDetails list.
        for (int i = 0; i < hyperLinkDetails.Count; i++)
        {
            //Check if the clicked hyperlink has found in the list, if found then open the url
            if (hyperLinkDetails[i].hyperlinkName == hrefName)
            {
                // The first entry with a matching name wins; an unmatched name opens nothing.
                Application.OpenURL(hyperLinkDetails[i].hyperlinkURL);
                break;
            }
        
        }
    }

}[System.Serializable]
//This script contains the hyperlink details such as hyperlinkName and hyperlinkURL.
public class HyperLinkDetails
{
    ////hyperlinkName defines the nme of hyperlink. for example: hyperlinkName = "home".
    public string hyperlinkName;

    ////hyperlinkURL defines the string URL of hyperlink. for example: hyperlinkURL = "https://google.com"
    public string hyperlinkURL;
}
