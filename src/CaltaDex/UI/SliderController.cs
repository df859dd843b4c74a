using UnityEngine;
using UnityEngine.UI;

namespace CaltaDex.UI
{
    /// <summary>
    /// A slider control: value 0-100 on its child Slider, a background and a fill image, and
    /// optional up and down buttons that step the value.
    /// </summary>
    public class SliderController : UIBaseObjectController
    {
        public Image background;
        public Image fillImage;
        [SerializeField] private ButtonController upButton;
        [SerializeField] private ButtonController downButton;

        public Slider SliderComponent
        {
            get { return GetComponentInChildren<Slider>(true); }
        }

        private void Awake()
        {
            if (upButton != null) upButton.onClick.AddListener(() => SetValue(GetValue() + 1));
            if (downButton != null) downButton.onClick.AddListener(() => SetValue(GetValue() - 1));
        }

        public ButtonController GetUpButton()
        {
            return upButton;
        }

        public ButtonController GetDownButton()
        {
            return downButton;
        }

        public void SetupUpDownButtonActive(bool flag)
        {
            upButton.SetActive(flag);
            downButton.SetActive(flag);
        }

        /// <summary>
        /// Puts the sprites on the fill, the handle, the background and the two buttons; an empty
        /// key leaves that part as it is.
        /// </summary>
        public void SetAllSprite(string fill, string handle, string back, string up, string down)
        {
            ResourceManager resources = SingletonMonoBehaviour<ResourceManager>.Instance;
            if (fill != string.Empty) fillImage.sprite = resources.GetSprite(fill);
            Slider slider = SliderComponent;
            if (handle != string.Empty && slider.handleRect != null) slider.handleRect.GetComponent<Image>().sprite = resources.GetSprite(handle);
            if (back != string.Empty) SetBackGroundSprite(back);
            if (up != string.Empty) upButton.SetupComponent(up);
            if (down != string.Empty) downButton.SetupComponent(down);
        }

        public void SetBackGroundSprite(string spriteKey)
        {
            background.sprite = SingletonMonoBehaviour<ResourceManager>.Instance.GetSprite(spriteKey);
        }

        /// <summary>
        /// Sets the value in percent (0-100).
        /// </summary>
        public void SetValue(int percent)
        {
            SliderComponent.value = percent;
        }

        public int GetValue()
        {
            return (int)SliderComponent.value;
        }
    }
}
