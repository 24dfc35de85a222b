/*
 * Shows the progress of MenuManager.Instance.async as an image fill and a whole-number percent
 * label, both starting at zero.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LoadingController : MonoBehaviour {

	public Image foregroundImage;		
	public Text loadingText; 			


    // Use this for initialization
    void Start()
    {

        foregroundImage.fillAmount = 0;
      
        loadingText.text = "0%";

    }

    private void Update()
    {
         foregroundImage.fillAmount = MenuManager.Instance.async.progress;
        // The int cast truncates, so a progress of 0.456 shows as 45%.
        loadingText.text = (int)(MenuManager.Instance.async.progress * 100f) + "%";
    }
}
