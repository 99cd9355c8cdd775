/*
 * Plays a tutorial animation for each guide step, but only while the saved finished level is 0,
 * and hides itself once the shared step reaches guideCount.
 */
using UnityEngine;

public class DCG_GuideController : MonoBehaviour
{
    [SerializeField]
    private int guideCount;
    [SerializeField]
    private string guideAnimName;
    [SerializeField]
    private Animator anim;
    [SerializeField]
    private SpriteRenderer spriteRenderer;

    // Use this for initialization
    void Start()
    {
        // With finished level 0 the guide stays active but invisible until a step is set; any
        // other value deactivates it.
        if (DCG_DataManager.instance.GetFinishLevel() == 0)
        {
            spriteRenderer.enabled = false;
        }
        else
        {
            gameObject.SetActive(false);
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (DCG_CookingController.controller.currentStep >= guideCount)
        {
            gameObject.SetActive(false);
        }
        else if (DCG_CookingController.controller.currentStep >= 0)
        {
            spriteRenderer.enabled = true;
            // State names are guideAnimName followed by the step number, so step 4 plays
            // guideAnimName + "4".
            anim.Play(guideAnimName + DCG_CookingController.controller.currentStep);
        }
    }
}
