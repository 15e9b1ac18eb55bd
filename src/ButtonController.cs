/*
 * Plays UI sounds for a button through the scene's AudioManager, which it looks up in Start
 * together with the Button on this object. Hovering plays a sound only while the button is
 * interactable, and selecting it through the event system always plays one.
 */
using Core;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

//The button audio controller
public class ButtonController : MonoBehaviour, ISelectHandler, IPointerEnterHandler
{
    #region PRIVATE_FIELDS

    private AudioManager audioManager;
    private Button button;

    #endregion //PRIVATE_FIELDS

    private void Start()
    {
        audioManager = FindObjectOfType<AudioManager>();
        button = GetComponent<Button>();
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        if(button.interactable)
            audioManager.PlayUISFX("Button_Enter");
    }

    public void OnSelect(BaseEventData eventData)
    {
        // Unlike hover, this does not check button.interactable.
        audioManager.PlayUISFX("Button_Select");
    }
}
