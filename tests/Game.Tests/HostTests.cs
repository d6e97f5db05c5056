/*
 * Checks that lifting the last finger resets every TouchFrame's touch id to int.MinValue, both ids
 * that were claimed and ids that were set directly.
 */
using UnityEngine;
using Xunit;

public class HostTests
{
    [Fact]
    public void LiftingTheLastFingerClearsEveryHeldTouch()
    {
        World.Fresh();
        World.Camera();
        var a = World.Make<TouchFrame>("a");
        var b = World.Make<TouchFrame>("b");
        Host.Press(new Vector2(10, 10));
        Assert.True(a.SetTouchID(0));
        b.TouchID = 3;
        Host.Release(new Vector2(10, 10));
        Host.Frame();
        Assert.Equal(int.MinValue, a.TouchID);
        Assert.Equal(int.MinValue, b.TouchID);
    }
}
