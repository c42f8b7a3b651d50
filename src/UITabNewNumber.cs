/*
 * Each frame, counts the shown new tags under Content and writes the count on NewNumber's label.
 * The badge is hidden when the count is zero. Nothing happens if either reference is unassigned.
 */
using UnityEngine;

public class UITabNewNumber : MonoBehaviour
{
    public GameObject NewNumber;

    public GameObject Content;

	void Start ()
    {
	
	}
	
	void Update ()
	{
	    if (NewNumber == null)
	    {
	        return;
	    }

        if (Content == null)
        {
            return;
        }

	    int count = 0;

	    // Only active children are searched, since inactive ones are skipped by default.
	    UINewTag[] uiNewTags = Content.GetComponentsInChildren<UINewTag>();
	    foreach (UINewTag uiNewTag in uiNewTags)
	    {
	        if (uiNewTag.IsShow)
	        {
	            ++count;
	        }
	    }

	    if (count > 0)
	    {
	        NewNumber.SetActive(true);

	        NewNumber.GetComponentInChildren<UILabel>().text = count.ToString();
	    }
	    else
	    {
	        NewNumber.SetActive(false);
	    }
    }
}
