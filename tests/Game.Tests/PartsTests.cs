using DG.Tweening;
using UnityEngine;
using Xunit;

/// <summary>
/// The first commit's parts that nothing calls: SpriteScaler and DOTween Pro's DOSpiral
/// shortcuts, each on plain scene objects under the Unity stand-in.
/// </summary>
public class PartsTests
{
    [Fact]
    public void SpriteScaler_SetNativeSize_ScalesByPixelsPerUnitAndCameraHeight()
    {
        EngineLoop.Reset();
        Camera camera = new GameObject("Main Camera").AddComponent<Camera>();
        camera.orthographicSize = 5.4f;
        GameObject go = new GameObject("sprite");
        go.AddComponent<SpriteRenderer>().sprite =
            Sprite.Create(new Texture2D(256, 128), new Rect(0, 0, 256, 128), new Vector2(0.5f, 0.5f), 50f);
        SpriteScaler scaler = go.AddComponent<SpriteScaler>();

        scaler.SetNativeSize();

        // ppu 50, view height 2 * 5.4 = 10.8 units, target 720 px: 50 * 10.8 / 720 = 0.75.
        Assert.Same(camera, Camera.main);
        Vector3 s = go.transform.localScale;
        Assert.Equal(0.75f, s.x, 4);
        Assert.Equal(0.75f, s.y, 4);
        Assert.Equal(0.75f, s.z, 4);
    }

    [Fact]
    public void DOSpiral_OnTransform_SpiralsAroundAxisAndAdvancesDepth()
    {
        EngineLoop.Reset();
        Transform t = new GameObject("spiral").transform;
        Vector3 start = new Vector3(1f, 2f, 3f);
        t.localPosition = start;

        // duration 0.5 s, speed 2 (radius grows 2 units a second), 3 turns a second, depth 4.
        Tweener tween = t.DOSpiral(0.5f, Vector3.forward, SpiralMode.Expand, 2f, 3f, 4f);

        for (int i = 0; i < 15; i++) EngineLoop.Step();   // 0.25 s in
        (float along, float radial) = Split(t.localPosition - start, Vector3.forward);
        Assert.True(radial > 0f, "left the straight line through the start");
        Assert.Equal(2f * 0.25f, radial, 3);              // radius = speed * elapsed
        Assert.InRange(along, 0.1f, 3.99f);               // partway along the depth

        EngineLoop.Run(0.5f);
        (along, radial) = Split(t.localPosition - start, Vector3.forward);
        Assert.False(tween.IsActive());
        Assert.Equal(4f, along, 4);                       // depth
        Assert.Equal(2f * 0.5f, radial, 4);               // speed * duration
    }

    [Fact]
    public void DOSpiral_OnRigidbody_MovesThroughMovePosition()
    {
        EngineLoop.Reset();
        GameObject go = new GameObject("body");
        Rigidbody rb = go.AddComponent<Rigidbody>();
        Vector3 start = new Vector3(-2f, 0.5f, 1f);
        rb.position = start;

        // Axis up (the plugin picks its side vector another way for it), duration 1, speed 1.5, depth -3.
        rb.DOSpiral(1f, Vector3.up, SpiralMode.Expand, 1.5f, 2f, -3f);

        for (int i = 0; i < 30; i++) EngineLoop.Step();   // 0.5 s in
        (float along, float radial) = Split(rb.position - start, Vector3.up);
        Assert.Equal(rb.position, go.transform.position);
        Assert.Equal(1.5f * 0.5f, radial, 3);
        Assert.InRange(along, -2.99f, -0.1f);

        EngineLoop.Run(1f);
        (along, radial) = Split(go.transform.position - start, Vector3.up);
        Assert.Equal(-3f, along, 4);
        Assert.Equal(1.5f * 1f, radial, 4);
    }

    /// <summary>Offset from the start split into its part along the axis and its distance from the axis line.</summary>
    static (float along, float radial) Split(Vector3 offset, Vector3 axis)
    {
        float along = offset.x * axis.x + offset.y * axis.y + offset.z * axis.z;
        return (along, (offset - axis * along).magnitude);
    }
}
