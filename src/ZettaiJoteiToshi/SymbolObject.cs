using CaltaDex.UI;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;

namespace ZettaiJoteiToshi
{
    /// <summary>
    /// One point on the map: a button at the point's position with an icon for its kind. A closed
    /// point shows the button alone.
    /// </summary>
    public class SymbolObject : CaltaDex.UIBaseObjectController
    {
        /// <summary>
        /// Icon kinds; the icon of a kind is the db_icon row whose id is the kind's number plus 1.
        /// </summary>
        public enum SymbolIconType
        {
            sitePoint,
            enemyPoint,
            eventPoint,
            lockPoint,
            flagPoint
        }

        public ButtonController SymbolButton;
        [SerializeField] private ImageController iconImage;

        private readonly string directory = "map/";
        private readonly float changeTime = 0.15f;

        /// <summary>
        /// Places the symbol and shows the icon of its point's flags.
        /// </summary>
        public void Initialize(MapList.D_SymbolPosition symbolPosition)
        {
            DBUtility_ZettaiJoteiToshi.Instance.UISetupFromDB(SymbolButton, directory, "home_btn_symbol");
            SetPosition(symbolPosition.position_x, symbolPosition.position_y);
            MapList.S_SymbolList symbolList = MapListManager.Instance.s_symbolList[symbolPosition.pointId];
            if (!symbolList.openFlag)
            {
                iconImage.SetActive(false);
                return;
            }
            SetIcon(GetIconType(symbolList));
        }

        /// <summary>
        /// The icon of an open point: cleared, locked, event, enemy, else a plain site.
        /// </summary>
        private static SymbolIconType GetIconType(MapList.S_SymbolList symbolList)
        {
            if (symbolList.clearFlag) return SymbolIconType.flagPoint;
            if (symbolList.lockFlag) return SymbolIconType.lockPoint;
            if (symbolList.eventFlag) return SymbolIconType.eventPoint;
            return symbolList.enemyFlag ? SymbolIconType.enemyPoint : SymbolIconType.sitePoint;
        }

        private void SetIcon(SymbolIconType type)
        {
            G_Icon icon = SingletonMonoBehaviour<DataBaseHolder_ZettaiJoteiToshi>.Instance.GetG_Icon((int)type + 1);
            iconImage.SetActive(true);
            iconImage.SetupComponent(directory + icon.pointid);
        }

        public void OnCursorButtonAnimator()
        {
            Scale(SymbolButton.transform, 1.2f, changeTime);
        }

        public void ExitCursorButtonAnimator()
        {
            Scale(SymbolButton.transform, 1f, changeTime);
        }

        /// <summary>
        /// Shrinks the icon away, puts on the new one, grows it back, then calls back.
        /// </summary>
        public void ChangeSymbolImage(SymbolIconType type, UnityAction callback)
        {
            Transform icon = iconImage.transform;
            Scale(icon, 0f, changeTime).OnComplete(() =>
            {
                SetIcon(type);
                Scale(icon, 1f, changeTime).OnComplete(() => callback?.Invoke());
            });
        }

        private Tween Scale(Transform target, float scale, float duration)
        {
            return DOTween.To(() => target.localScale, x => target.localScale = x, Vector3.one * scale, duration).SetTarget(this);
        }
    }
}
