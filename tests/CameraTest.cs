/*
 * Builds a rig of three cameras under a CameraChangeScript while scene 0 loads, then checks that
 * after one frame only the first camera counts as on, meaning enabled with its GameObject active,
 * and that each press of C moves that single on camera one step along.
 */
using UnityEngine;
using Xunit;

public class CameraTest : GameTest
{
    [Fact]
    public void J18_CameraZeroAtStartThenTheCKeyCyclesThroughThree()
    {
        Camera[] cams = null;
        Engine.LoadScene(0, "Cameras", () =>
        {
            var rig = new GameObject("Rig");
            var change = rig.AddComponent<CameraChangeScript>();
            cams = new Camera[3];
            for (int i = 0; i < 3; i++)
            {
                cams[i] = new GameObject("Camera" + i).AddComponent<Camera>();
                cams[i].transform.parent = rig.transform;
            }
            change.cameraArray = cams;
        });
        Engine.Frame(0.02f);
        Assert.Equal(new[] { true, false, false }, System.Array.ConvertAll(cams, c => c.enabled && c.gameObject.activeSelf));
        // The third press wraps from the last camera back to the first.
        foreach (int expected in new[] { 1, 2, 0 })
        {
            Input.PressKey(KeyCode.C);
            Engine.Frame(0.02f);
            for (int i = 0; i < 3; i++) Assert.Equal(i == expected, cams[i].enabled && cams[i].gameObject.activeSelf);
        }
    }
}
