/*
 * Shows a button's state by swapping its Image sprite among names built from one base key plus a
 * suffix, and passes pointer input on as UnityEvents. SetupComponent must run first, because
 * ShowState does nothing while the base key is empty. Each pointer handler returns early while the
 * Button component is not interactable, so neither the sprite nor any event changes then. Enter
 * and exit still record hover before that check, which lets SetInteractive(true) pick the over
 * sprite for a pointer already resting on the button.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace CaltaDex.UI
{
    /// <summary>
    /// A button with state sprites &lt;key&gt;_off, _over, _on and _na. Its events fire on pointer
    /// input only while it is interactable.
    /// </summary>
    public class ButtonController : UIBaseObjectController, IPointerEnterHandler, IPointerExitHandler, IPointerDownHandler, IPointerUpHandler, IPointerClickHandler
    {
        public UnityEvent onClick = new UnityEvent();
        public UnityEvent onEnter = new UnityEvent();
        public UnityEvent onExit = new UnityEvent();
        public UnityEvent onDown = new UnityEvent();
        public UnityEvent onUp = new UnityEvent();

        /// <summary>
        /// Stays empty until SetupComponent runs, and until then ShowState leaves the image alone.
        /// </summary>
        private string spriteBase = string.Empty;
        private bool isOver;

        private Button ButtonComponent
        {
            get { return GetComponent<Button>(); }
        }

        private bool Interactable
        {
            // A GameObject with no Button component counts as always interactable.
            get { return ButtonComponent == null || ButtonComponent.interactable; }
        }

        /// <summary>
        /// Takes the base sprite key; the button shows &lt;key&gt;_off and is sized to it.
        /// </summary>
        public override void SetupComponent(string spriteKey)
        {
            spriteBase = spriteKey;
            ShowState(Interactable ? "_off" : "_na");
            Image image = GetComponent<Image>();
            // The image is sized only when it has a sprite, so a missing sprite keeps the current
            // size.
            if (image != null && image.sprite != null) image.SetNativeSize();
        }

        public void SetInteractive(bool flag)
        {
            if (ButtonComponent != null) ButtonComponent.interactable = flag;
            // Enabling while the pointer is over the button shows _over, otherwise _off; disabling
            // shows _na.
            ShowState(flag ? (isOver ? "_over" : "_off") : "_na");
        }

        private void ShowState(string suffix)
        {
            Image image = GetComponent<Image>();
            if (image == null || string.IsNullOrEmpty(spriteBase)) return;
            ResourceManager resources = SingletonMonoBehaviour<ResourceManager>.Instance;
            Sprite sprite = resources.GetSprite(spriteBase + suffix);
            // Without a _na sprite, the disabled button falls back to its _off sprite.
            if (sprite == null && suffix == "_na") sprite = resources.GetSprite(spriteBase + "_off");
            // A sprite that is not found leaves the previous one showing.
            if (sprite != null) image.sprite = sprite;
        }

        public void OnPointerEnter(PointerEventData eventData)
        {
            isOver = true;
            if (!Interactable) return;
            ShowState("_over");
            onEnter.Invoke();
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            isOver = false;
            if (!Interactable) return;
            ShowState("_off");
            onExit.Invoke();
        }

        public void OnPointerDown(PointerEventData eventData)
        {
            if (!Interactable) return;
            ShowState("_on");
            onDown.Invoke();
        }

        public void OnPointerUp(PointerEventData eventData)
        {
            if (!Interactable) return;
            ShowState(isOver ? "_over" : "_off");
            onUp.Invoke();
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            if (!Interactable) return;
            onClick.Invoke();
        }
    }
}
