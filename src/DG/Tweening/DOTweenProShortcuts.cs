using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using DG.Tweening.Plugins;

namespace DG.Tweening {
    public static class DOTweenProShortcuts {
        static DOTweenProShortcuts() {
            // Activates the static constructor of other shortcut dependent files,
            // to avoid removal of unused classes caused by stripping during export
            new SpiralPlugin();
        }

        /// <summary>
        /// Tweens a Transform's local position along a spiral. If BOTH depth and speed are 0 (which is the default) will tween along a straight line
        /// </summary>
        /// <param name="duration">The duration of the tween</param>
        /// <param name="axis">The direction along which the spiral will act (tipically Vector3.forward for 2D and Vector3.up for 3D)</param>
        /// <param name="mode">Whether to consider this as a Spherical or Cylindrical spiral follow</param>
        /// <param name="speed">How many random rotations to cover in a second. Multiplies the actual duration. If zero, will default to 1 (to avoid errors)</param>
        /// <param name="frequency">How many loops per second (only for spherical spirals)</param>
        /// <param name="depth">The depth of the spiral (how far away from the starting point it will travel). On a spherical spiral it represents the diameter, on a cylindrical one the height.
        /// If negative it will travel inwards</param>
        /// <param name="snapping">If TRUE the tween will smoothly snap all values to integers (default is FALSE)</param>
        public static Tweener DOSpiral(this UnityEngine.Transform target, float duration, UnityEngine.Vector3? axis = null, SpiralMode mode = SpiralMode.Expand,
            float speed = 1, float frequency = 10, float depth = 0, bool snapping = false)
        {
            // Approximately also catches tiny non-zero speeds, so those become 1 as well as an
            // exact zero.
            if (UnityEngine.Mathf.Approximately(speed, 0)) speed = 1;
            // A null or zero axis gives no direction to spiral along, so it falls back to
            // Vector3.forward.
            if (axis == null || axis == UnityEngine.Vector3.zero) axis = UnityEngine.Vector3.forward;

            // The axis goes into the end-value slot of DOTween.To. SetTarget binds the tween to
            // the transform, so target-based calls such as DOTween.Kill(target) reach it.
            TweenerCore<UnityEngine.Vector3, UnityEngine.Vector3, SpiralOptions> t = DOTween.To(
                    SpiralPlugin.Get(), () => target.localPosition,
                    x => target.localPosition = x, axis.Value, duration)
                .SetTarget(target);

            // The spiral options are written onto the tween before it is returned, so the caller
            // gets a fully configured tweener.
            t.plugOptions.mode = mode;
            t.plugOptions.speed = speed;
            t.plugOptions.frequency = frequency;
            t.plugOptions.depth = depth;
            t.plugOptions.snapping = snapping;

            return t;
        }

        /// <summary>
        /// Tweens a Rigidbody's position along a spiral. If BOTH depth and speed are 0 (which is the default) will tween along a straight line
        /// </summary>
        /// <param name="duration">The duration of the tween</param>
        /// <param name="axis">The direction along which the spiral will act (tipically Vector3.forward for 2D and Vector3.up for 3D)</param>
        /// <param name="mode">Whether to consider this as a Spherical or Cylindrical spiral follow</param>
        /// <param name="speed">How many random rotations to cover in a second. Multiplies the actual duration. If zero, will default to 1 (to avoid errors)</param>
        /// <param name="frequency">How many loops per second (only for spherical spirals)</param>
        /// <param name="depth">The depth of the spiral (how far away from the starting point it will travel). On a spherical spiral it represents the diameter, on a cylindrical one the height.
        /// If negative it will travel inwards</param>
        /// <param name="snapping">If TRUE the tween will smoothly snap all values to integers (default is FALSE)</param>
        public static Tweener DOSpiral(this UnityEngine.Rigidbody target, float duration, UnityEngine.Vector3? axis = null, SpiralMode mode = SpiralMode.Expand,
            float speed = 1, float frequency = 10, float depth = 0, bool snapping = false)
        {
            if (UnityEngine.Mathf.Approximately(speed, 0)) speed = 1;
            if (axis == null || axis == UnityEngine.Vector3.zero) axis = UnityEngine.Vector3.forward;

            // Works in world space through MovePosition, unlike the Transform overload, which
            // writes localPosition directly.
            TweenerCore<UnityEngine.Vector3, UnityEngine.Vector3, SpiralOptions> t = DOTween.To(
                SpiralPlugin.Get(), () => target.position,
                target.MovePosition, axis.Value, duration).SetTarget(target);

            t.plugOptions.mode = mode;
            t.plugOptions.speed = speed;
            t.plugOptions.frequency = frequency;
            t.plugOptions.depth = depth;
            t.plugOptions.snapping = snapping;

            return t;
        }
    }
}
