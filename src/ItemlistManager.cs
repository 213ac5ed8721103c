/*
 * Runs a five-slot item bar. Awake finds the scene objects Item1 to Item5 by name and hides them,
 * and DisplayItem shows one of them in the leftmost free slot. Slot use is tracked by five inSpace
 * flags. Placing an item raises its slot's flag, moves the item to that slot's local x (-272,
 * -136, 0, 136 or 272, all at y 50) and tags it "space1" to "space5". SpaceUpdate takes such a tag
 * and frees that slot, so code that removes an item should pass the item's tag back. The five
 * ItemNSet methods differ only in which object they move.
 */
using UnityEngine;

public class ItemlistManager : MonoBehaviour
{
    /// <summary>
    /// GameObject.Find returns only active objects, so each item must be active when Awake runs. A
    /// missing one comes back null and makes SetActive throw.
    /// </summary>
    private GameObject item1;
    private GameObject item2;
    private GameObject item3;
    private GameObject item4;
    private GameObject item5;
    /// <summary>
    /// True means the slot is occupied. Slots are numbered left to right.
    /// </summary>
    private bool inSpace1 = false;
    private bool inSpace2 = false;
    private bool inSpace3 = false;
    private bool inSpace4 = false;
    private bool inSpace5 = false;

    void Awake()
    {
        item1 = GameObject.Find("Item1");
        item2 = GameObject.Find("Item2");
        item3 = GameObject.Find("Item3");
        item4 = GameObject.Find("Item4");
        item5 = GameObject.Find("Item5");

        item1.SetActive(false);
        item2.SetActive(false);
        item3.SetActive(false);
        item4.SetActive(false);
        item5.SetActive(false);
    }

    /// <summary>
    /// Numbers outside 1 to 5 do nothing. Showing the same item again takes another free slot, and
    /// the slot it left stays marked taken until SpaceUpdate gets that slot's tag.
    /// </summary>
    public void DisplayItem(int itemNo)
    {
        switch (itemNo)
        {
            case 1:
                Item1Set();
                item1.SetActive(true);
                break;
            case 2:
                Item2Set();
                item2.SetActive(true);
                break;
            case 3:
                Item3Set();
                item3.SetActive(true);
                break;
            case 4:
                Item4Set();
                item4.SetActive(true);
                break;
            case 5:
                Item5Set();
                item5.SetActive(true);
                break;
        }
    }

    /// <summary>
    /// For example, with slots 1 and 2 taken, item1 goes to (0, 50, 0) and is tagged "space3". With
    /// all five slots taken, nothing changes and DisplayItem shows the item wherever it already
    /// was.
    /// </summary>
    private void Item1Set()
    {
        if (inSpace1 == false)
        {
            // Slots sit 136 units apart and centre on x = 0. Each tag string must be defined in
            // the project's tag list, or Unity reports an error on assignment.
            item1.transform.localPosition = new Vector3(-272, 50, 0);
            inSpace1 = true;
            item1.tag = "space1";
        }
        else if (inSpace2 == false)
        {
            item1.transform.localPosition = new Vector3(-136, 50, 0);
            inSpace2 = true;
            item1.tag = "space2";
        }
        else if (inSpace3 == false)
        {
            item1.transform.localPosition = new Vector3(0, 50, 0);
            inSpace3 = true;
            item1.tag = "space3";
        }
        else if (inSpace4 == false)
        {
            item1.transform.localPosition = new Vector3(136, 50, 0);
            inSpace4 = true;
            item1.tag = "space4";
        }
        else if (inSpace5 == false)
        {
            item1.transform.localPosition = new Vector3(272, 50, 0);
            inSpace5 = true;
            item1.tag = "space5";
        }
    }

    /// <summary>
    /// Same leftmost-free-slot search as Item1Set, applied to item2.
    /// </summary>
    private void Item2Set()
    {
        if (inSpace1 == false)
        {
            item2.transform.localPosition = new Vector3(-272, 50, 0);
            inSpace1 = true;
            item2.tag = "space1";
        }
        else if (inSpace2 == false)
        {
            item2.transform.localPosition = new Vector3(-136, 50, 0);
            inSpace2 = true;
            item2.tag = "space2";
        }
        else if (inSpace3 == false)
        {
            item2.transform.localPosition = new Vector3(0, 50, 0);
            inSpace3 = true;
            item2.tag = "space3";
        }
        else if (inSpace4 == false)
        {
            item2.transform.localPosition = new Vector3(136, 50, 0);
            inSpace4 = true;
            item2.tag = "space4";
        }
        else if (inSpace5 == false)
        {
            item2.transform.localPosition = new Vector3(272, 50, 0);
            inSpace5 = true;
            item2.tag = "space5";
        }
    }

    /// <summary>
    /// Same slot search, applied to item3.
    /// </summary>
    private void Item3Set()
    {
        if (inSpace1 == false)
        {
            item3.transform.localPosition = new Vector3(-272, 50, 0);
            inSpace1 = true;
            item3.tag = "space1";
        }
        else if (inSpace2 == false)
        {
            item3.transform.localPosition = new Vector3(-136, 50, 0);
            inSpace2 = true;
            item3.tag = "space2";
        }
        else if (inSpace3 == false)
        {
            item3.transform.localPosition = new Vector3(0, 50, 0);
            inSpace3 = true;
            item3.tag = "space3";
        }
        else if (inSpace4 == false)
        {
            item3.transform.localPosition = new Vector3(136, 50, 0);
            inSpace4 = true;
            item3.tag = "space4";
        }
        else if (inSpace5 == false)
        {
            item3.transform.localPosition = new Vector3(272, 50, 0);
            inSpace5 = true;
            item3.tag = "space5";
        }
    }

    /// <summary>
    /// Same slot search, applied to item4.
    /// </summary>
    private void Item4Set()
    {
        if (inSpace1 == false)
        {
            item4.transform.localPosition = new Vector3(-272, 50, 0);
            inSpace1 = true;
            item4.tag = "space1";
        }
        else if (inSpace2 == false)
        {
            item4.transform.localPosition = new Vector3(-136, 50, 0);
            inSpace2 = true;
            item4.tag = "space2";
        }
        else if (inSpace3 == false)
        {
            item4.transform.localPosition = new Vector3(0, 50, 0);
            inSpace3 = true;
            item4.tag = "space3";
        }
        else if (inSpace4 == false)
        {
            item4.transform.localPosition = new Vector3(136, 50, 0);
            inSpace4 = true;
            item4.tag = "space4";
        }
        else if (inSpace5 == false)
        {
            item4.transform.localPosition = new Vector3(272, 50, 0);
            inSpace5 = true;
            item4.tag = "space5";
        }
    }

    /// <summary>
    /// Same slot search, applied to item5.
    /// </summary>
    private void Item5Set()
    {
        if (inSpace1 == false)
        {
            item5.transform.localPosition = new Vector3(-272, 50, 0);
            inSpace1 = true;
            item5.tag = "space1";
        }
        else if (inSpace2 == false)
        {
            item5.transform.localPosition = new Vector3(-136, 50, 0);
            inSpace2 = true;
            item5.tag = "space2";
        }
        else if (inSpace3 == false)
        {
            item5.transform.localPosition = new Vector3(0, 50, 0);
            inSpace3 = true;
            item5.tag = "space3";
        }
        else if (inSpace4 == false)
        {
            item5.transform.localPosition = new Vector3(136, 50, 0);
            inSpace4 = true;
            item5.tag = "space4";
        }
        else if (inSpace5 == false)
        {
            item5.transform.localPosition = new Vector3(272, 50, 0);
            inSpace5 = true;
            item5.tag = "space5";
        }
    }

    /// <summary>
    /// Only clears the flag and does not move or hide any object. Unknown tags are ignored. Freeing
    /// a middle slot lets the next item fill that gap first: for example, after freeing "space2"
    /// with slots 1 and 3 still full, the next item goes to x = -136.
    /// </summary>
    public void SpaceUpdate(string tag)
    {
        switch (tag)
        {
            case "space1":
                inSpace1 = false;
                break;
            case "space2":
                inSpace2 = false;
                break;
            case "space3":
                inSpace3 = false;
                break;
            case "space4":
                inSpace4 = false;
                break;
            case "space5":
                inSpace5 = false;
                break;
        }
    }
}
