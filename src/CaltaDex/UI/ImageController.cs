using UnityEngine.UI;

namespace CaltaDex.UI
{
    /// <summary>
    /// An image control; SetupComponent puts the sprite on its Image and sizes it to the sprite.
    /// </summary>
    public class ImageController : UIBaseObjectController
    {
        public Image ImageComponent
        {
            get { return GetComponent<Image>(); }
        }
    }
}
