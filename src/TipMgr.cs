/*
 * Two-step tip: pressing the first tip hides it and shows the second, and pressing the second
 * hides it.
 */
using UnityEngine;

public class TipMgr : MonoBehaviour
{
    public GameObject tip1;
    public GameObject tip2;

    // Use this for initialization
    void Start()
    {

    }

    public void tip1Appui()
    {
        tip1.SetActive(false);
        tip2.SetActive(true);
    }

    public void tip2Appui()
    {
        tip2.SetActive(false);
    }
}
