using UnityEngine;

public class SliderFOV : MonoBehaviour
{
    public Camera mcam;
    public Camera modeleCam;
    
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    
    /// <summary>
    /// Both cameras always get the same field of view as the slider.
    /// </summary>
    public void changeFOVCam()
    {
        mcam.fieldOfView = this.GetComponent<UnityEngine.UI.Slider>().value;
        modeleCam.fieldOfView = this.GetComponent<UnityEngine.UI.Slider>().value;
    }
    
}
