/*
 * Scales the sprite uniformly by its pixels per unit times the main camera's full view height,
 * divided by the target screen height.
 */
using UnityEngine;

public class SpriteScaler : MonoBehaviour
{
    /// <summary>ターゲットスクリーンの高さ</summary>
    [SerializeField] private int targetScreenHeight = 720;

    /// <summary>
    /// 画像を画面に合わせて拡大・縮小する
    /// </summary>
    public void SetNativeSize()
    {
        float unit = GetComponent<SpriteRenderer>().sprite.pixelsPerUnit;                     // 1ユニットあたりのピクセル数を取得
        float cameraHeight = Camera.main.orthographicSize;                                        // カメラのビューポート半分の高さ

        // Example: 100 pixels per unit, size 5 and height 720 give 1000/720, about 1.39.
        float scale = unit * cameraHeight * 2 / targetScreenHeight;
        transform.localScale = new Vector3(scale, scale, scale);
    }

}
