using UnityEngine;


//Attach this script to the empty object box that is diving Boutons, ElemEnM, and placingSquares
public class See : MonoBehaviour {
    public GameObject[] boutons;

    private bool seeing = true;

    // Update is called once per frame
    void Update () {
    
    }
    /// <summary>
    /// Flips the visibility of all listed objects. The state starts at visible, so the first call
    /// hides them.
    /// </summary>
    public void SeeHide()
    {
        if (seeing)
        {
            for ( int i = 0; i < boutons.Length; i++ ) {
                boutons[i].SetActive(false);
            }
            seeing = false;
        }
        else
        {
            for ( int i = 0; i < boutons.Length; i++ ) {
                boutons[i].SetActive( true );
            }
            seeing = true;
        }
    }
}
