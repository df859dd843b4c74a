/*
 * Skins a Toggle with an off sprite on its target graphic and an on sprite on its check graphic,
 * both named from one key. It passes pointer enter and click on as events, but only while the
 * Toggle is interactable.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace CaltaDex.UI
{
    /// <summary>
    /// A toggle control over a Toggle: &lt;key&gt;_off on its background, &lt;key&gt;_on on its check
    /// image. onEnter and onClick fire only while it is interactable.
    /// </summary>
    public class ToggleButtonController : UIBaseObjectController, IPointerEnterHandler, IPointerClickHandler
    {
        public UnityEvent onEnter = new UnityEvent();
        public UnityEvent onClick = new UnityEvent();

        public Toggle ToggleComponent
        {
            get { return GetComponent<Toggle>(); }
        }

        public Graphic BackGround
        {
            get { return ToggleComponent.targetGraphic; }
        }

        public Graphic CheckImage
        {
            get { return ToggleComponent.graphic; }
        }

        public override void SetupComponent(string spriteKey)
        {
            // A null or empty key leaves both sprites as they are.
            if (string.IsNullOrEmpty(spriteKey)) return;
            ResourceManager resources = SingletonMonoBehaviour<ResourceManager>.Instance;
            SetSprite(BackGround, resources.GetSprite(spriteKey + "_off"));
            SetSprite(CheckImage, resources.GetSprite(spriteKey + "_on"));
        }

        private static void SetSprite(Graphic graphic, Sprite sprite)
        {
            Image image = graphic as Image;
            // A graphic that is not an Image, or a sprite that is not found, is skipped and that
            // part stays unchanged.
            if (image == null || sprite == null) return;
            image.sprite = sprite;
            // Each image is resized to the native size of its new sprite.
            image.SetNativeSize();
        }

        public void SetIsOn(bool flag)
        {
            // Setting isOn fires the Toggle's onValueChanged when the value changes, which
            // RadioButtonController uses to turn the other toggles off.
            ToggleComponent.isOn = flag;
        }

        public void SetInteractive(bool flag)
        {
            ToggleComponent.interactable = flag;
        }

        public void OnPointerEnter(PointerEventData eventData)
        {
            if (ToggleComponent.interactable) onEnter.Invoke();
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            if (ToggleComponent.interactable) onClick.Invoke();
        }
    }
}
