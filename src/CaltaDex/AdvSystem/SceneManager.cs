using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

namespace CaltaDex.AdvSystem
{
    /// <summary>
    /// Runs the current scene and the overlay scenes over it. Only the top scene gets UpdateScene.
    /// A scene change closes the overlays of the old scene.
    /// </summary>
    public class SceneManager : SingletonMonoBehaviour<SceneManager>
    {
        public enum FadeType
        {
            None,
            Black,
        }

        /// <summary>Seconds of each half of a Black change.</summary>
        public float fadeTime = 0.5f;

        private SceneBase current;
        private readonly List<SceneBase> overlays = new List<SceneBase>();
        private readonly Queue<KeyValuePair<SceneBase, FadeType>> requests = new Queue<KeyValuePair<SceneBase, FadeType>>();

        /// <summary>True from SetScene until the next scene has faded in.</summary>
        public bool IsFading { get; private set; }

        public SceneBase CurrentScene { get { return current; } }

        /// <summary>How many scene changes were asked for so far.</summary>
        public int SceneRequests { get; private set; }

        public SceneBase TopScene { get { return overlays.Count > 0 ? overlays[overlays.Count - 1] : current; } }

        /// <summary>
        /// Fades the current scene out (Black) or drops it at once (None), destroys it with its
        /// overlays, then creates and initializes next and fades it in. Changes asked for during a
        /// change run after it, in order.
        /// </summary>
        public void SetScene(SceneBase next, FadeType fade)
        {
            SceneRequests++;
            requests.Enqueue(new KeyValuePair<SceneBase, FadeType>(next, fade));
            if (!IsFading)
            {
                IsFading = true;
                StartCoroutine(ChangeScenes());
            }
        }

        private IEnumerator ChangeScenes()
        {
            while (requests.Count > 0)
            {
                KeyValuePair<SceneBase, FadeType> request = requests.Dequeue();
                CloseOverlays();
                if (current != null)
                {
                    if (request.Value == FadeType.Black)
                    {
                        yield return WaitFor(current.Fade(0f, fadeTime));
                    }
                    // One opened during the fade-out goes with the old scene too.
                    CloseOverlays();
                    current.Destroy();
                }
                current = request.Key;
                current.Create();
                current.Initialize();
                if (request.Value == FadeType.Black)
                {
                    yield return WaitFor(current.Fade(1f, fadeTime));
                }
                else
                {
                    current.GetCanvasGroup().alpha = 1f;
                }
            }
            IsFading = false;
        }

        private static IEnumerator WaitFor(Tween tween)
        {
            while (tween.IsActive())
            {
                yield return null;
            }
        }

        /// <summary>
        /// Puts an overlay scene over the current one, shown at once.
        /// </summary>
        public void AddScene(SceneBase overlay)
        {
            overlays.Add(overlay);
            StatusManager.isWaiting = true;
            overlay.Create();
            overlay.Initialize();
        }

        /// <summary>
        /// Closes the top overlay scene, fading it out first with Black.
        /// </summary>
        public void BackScene(FadeType fade)
        {
            if (overlays.Count == 0)
            {
                return;
            }
            SceneBase top = overlays[overlays.Count - 1];
            overlays.RemoveAt(overlays.Count - 1);
            StatusManager.isWaiting = overlays.Count > 0;
            if (fade == FadeType.Black)
            {
                top.Fade(0f, fadeTime).OnComplete(top.Destroy);
            }
            else
            {
                top.Destroy();
            }
        }

        private void CloseOverlays()
        {
            while (overlays.Count > 0)
            {
                BackScene(FadeType.None);
            }
        }

        /// <summary>
        /// No scene acts on input while a fade runs or a dialog or notice holds it.
        /// </summary>
        private void Update()
        {
            SceneBase top = TopScene;
            if (top != null && !IsFading && !StatusManager.isNotUserAction)
            {
                top.UpdateScene();
            }
        }
    }
}
