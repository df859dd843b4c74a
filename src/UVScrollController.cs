using UnityEngine;

/// <summary>
/// UVScroll
/// </summary>
public class UVScrollController : MonoBehaviour
{
    /// <summary>
    /// スクロール速度（横）
    /// </summary>
    public float XScrollSpeed = 1f;

    /// <summary>
    /// スクロール速度（縦）
    /// </summary>
    public float YScrollSpeed;

    private SpriteRenderer spriteRenderer;
    private Color color;

    void Start()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();
    }

    /// <summary>
    /// Values are pushed every frame, so inspector changes apply live. .material gives this
    /// renderer its own material instance.
    /// </summary>
    private void Update()
    {
        // スクロール専用メソッド
        spriteRenderer.material.SetFloat("_XSpeed", XScrollSpeed);
        spriteRenderer.material.SetFloat("_YSpeed", YScrollSpeed);
        spriteRenderer.material.SetColor("_Color", spriteRenderer.color);
    }

    /// <summary>
    /// The material instance that .material made is not freed with the object, so it is destroyed
    /// here.
    /// </summary>
    private void OnDestroy()
    {
        if (spriteRenderer != null)
        {
            Destroy(spriteRenderer.material);
        }
    }
}
