using UnityEngine;
using Xunit;

/// <summary>The camera pans with a drag, zooms with the wheel while the button is held, stays in its clamps, shakes.</summary>
public class CameraTests : Game
{
    [Fact]
    public void TheCameraPansZoomsWithinItsClampsAndShakes()
    {
        // Dragging from one locked map button to the next moves the mouse 80 pixels: Mouse X -8, the camera -2.7 on x.
        Do("send netWorld iStartHost", "frames 10", "drop Maslyatnya3 Maslyatnya2");
        Assert.Equal(-2.7f, Camera.main.transform.position.x, 1);
        Do("drop Maslyatnya2 Maslyatnya3", "drop Maslyatnya2 Maslyatnya3");
        Assert.Equal(1f, Camera.main.transform.position.x);
        Assert.Equal(0, Server.LEVEL);

        // With the 3D option a map stays in perspective and the wheel moves the camera up to its far clamp.
        Server.OPT_C3D = true;
        Do("click Maslyatnya1", "frames 60");
        Assert.False(Camera.main.orthographic);
        Do("wheel 5");
        Assert.Equal(12f, Camera.main.transform.position.z);

        Do("send Camera(Clone) Shake 10", "frames 2");
        Assert.NotEqual(180f, Camera.main.transform.eulerAngles.y);
        Do("frames 50");
        Assert.Equal(180f, Camera.main.transform.eulerAngles.y, 3);
    }
}
