using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>The stand-alone camera scripts, each on a camera in a small scene of its own
    /// (the camera at (0,1,-5), a target box at the origin, a wall at z = -3).</summary>
    public class CameraScriptTests
    {
        [Theory]
        // 10 frames of 1/30 s at 100 degrees a second and a unit of mouse.
        [InlineData("MouseLook", "axis Mouse X 1;wait 9;axis Mouse X 0", 0, 1, -5, 0, 33.333f)]
        // 10 frames at 18 units a second forward.
        [InlineData("SpectatorCamera", "axis Vertical 1;wait 9;axis Vertical 0", 0, 1, 1, 0, 0)]
        // The line from the target to the camera meets the wall: the camera comes in to the wall.
        [InlineData("MouseOrbitImproved", "wait 1", 0, 0, -2.9f, 0, 0)]
        // It eases to 1.5 behind the target, at the lowest pitch allowed, 10 degrees.
        [InlineData("CameraMove", "wait 90", 0, 0.26f, -1.477f, 10, 0)]
        // A drag of 100 pixels moves it by 100 * 5 / 720 * 2 the other way.
        [InlineData("TouchCamera", "touch 0 600 300 began;touch 0 700 300 moved;touch 0 700 300 ended", -1.389f, 1, -5, 0, 0)]
        public void EachCameraScriptMovesItsCameraAsItsCodeSays(string script, string commands, float x, float y, float z, float pitch, float yaw)
        {
            using var g = new Game();
            g.Do("camera " + script);
            g.Do(commands.Split(';'));
            var cam = Camera.main.transform;
            Assert.Equal(x, cam.position.x, 2);
            Assert.Equal(y, cam.position.y, 2);
            Assert.Equal(z, cam.position.z, 2);
            Assert.Equal(pitch, cam.eulerAngles.x, 2);
            Assert.Equal(yaw, cam.eulerAngles.y, 2);
        }

        [Theory]
        [InlineData("MouseLook", 330)]
        // Pitch -30 is clamped to the lowest each one allows.
        [InlineData("MouseOrbitImproved", 340)]
        [InlineData("CameraMove", 10)]
        public void AnUpwardStartingPitchIsKeptWithinTheLimits(string script, float pitch)
        {
            using var g = new Game();
            g.Do("camera " + script);
            var up = new GameObject("Up", typeof(Camera));
            up.transform.rotation = Quaternion.Euler(-30, 0, 0);
            var c = up.AddComponent(typeof(MouseLook).Assembly.GetType(script));
            c.GetType().GetField("target")?.SetValue(c, Game.Get("Target").transform);
            g.Do("wait 1");
            Assert.Equal(pitch, up.transform.eulerAngles.x, 2);
        }
    }
}
