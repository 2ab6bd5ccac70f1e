/*
 * Checks the scrolling backgrounds and the short-lived effects by launching a Session, advancing
 * it with timed commands, and then reading positions, colours and printed output. The first test
 * measures the Clouds, Hills, Skyline and Sky layers against the camera, the player and the
 * terrain. The second test follows the title fade, a camera shake, prefabs that destroy themselves
 * and the footstep sounds. Each test owns its Session in a using block, so console output is
 * restored when the test ends.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SceneryTests
{
    /// <summary>
    /// Collects the world x of every child of the named object. The tests compare the maximum
    /// before and after a wait: a higher maximum means a looping layer has placed a child further
    /// right, even though the parent itself scrolled left.
    /// </summary>
    static float[] ChildXs(string name)
    {
        Transform parent = GameObject.Find(name).transform;
        return Enumerable.Range(0, parent.childCount).Select(i => parent.GetChild(i).position.x).ToArray();
    }

    [Fact]
    public void BackgroundsScrollAgainstTheRunAndLoopWhileTheCameraFollows()
    {
        using (var game = new Session())
        {
            game.ToMenu();
            // The parent positions are captured at the menu. Over the 6-second wait, the clouds
            // must drift more than 5 units left and the hills more than 10 units, so the hills
            // scroll faster.
            float clouds = GameObject.Find("Clouds").transform.position.x, hills = GameObject.Find("Hills").transform.position.x;
            float[] cloudXs = ChildXs("Clouds"), hillXs = ChildXs("Hills");
            game.Run("wait 6");
            Assert.True(GameObject.Find("Clouds").transform.position.x < clouds - 5f);
            Assert.True(GameObject.Find("Hills").transform.position.x < hills - 10f);
            Assert.True(ChildXs("Clouds").Max() > cloudXs.Max() + 1f);
            Assert.True(ChildXs("Hills").Max() > hillXs.Max() + 1f);
            // The skyline must keep a child no more than 10 units left of the rightmost terrain
            // segment, so it keeps pace with the ground on the right.
            float right = SegmentController._instance.GetLastSegmentOnRight().transform.position.x;
            Assert.Contains(ChildXs("Skyline"), x => x > right - 10f);

            Transform camera = Camera.main.transform, player = Player._instance.transform;
            // The camera leads the player by 3 to 4.5 units. The Sky sits exactly at the camera
            // position, and its texture offset is Time.time times 0.02, so at 9 s it reads 0.18,
            // checked to 4 decimals.
            Assert.InRange(camera.position.x - player.position.x, 3f, 4.5f);
            Assert.Equal(camera.position, GameObject.Find("Sky").transform.position);
            Assert.Equal(Time.time * 0.02f, GameObject.Find("Sky").GetComponent<MeshRenderer>().sharedMaterial.GetTextureOffset("_MainTex").x, 4);

            // Stopping the camera's own follow component and making Hills non-looping and
            // camera-linked isolates the link. Over half a second, the layer's x must change by
            // the same amount as the camera's, to 3 decimals.
            camera.GetComponent<LerpedMovementCustom>().enabled = false;
            var linked = GameObject.Find("Hills").GetComponent<ScrollingScript>();
            linked.isLooping = false;
            linked.isLinkedToCamera = true;
            float cameraX = camera.position.x, linkedX = linked.transform.position.x;
            game.Run("wait 0.5");
            Assert.Equal(linked.transform.position.x - linkedX, camera.position.x - cameraX, 3);
        }
    }

    [Fact]
    public void EffectsShakeFadeSoundAndRemoveThemselves()
    {
        using (var game = new Session())
        {
            game.ToMenu();
            // The title begins partly transparent and is fully opaque one second later.
            Assert.True(Session.Find<Text>("Title").color.a < 1f);
            game.Run("wait 1");
            Assert.Equal(1f, Session.Find<Text>("Title").color.a);
            var shaker = new GameObject("Shaker", typeof(CameraShaker)).GetComponent<CameraShaker>();
            shaker.transform.position = new Vector3(1, 2, 3);
            // After 0.1 s the shaker must be away from (1,2,3), and by 0.4 s it must be back
            // exactly there.
            shaker.Shake(0.5f, 0.3f);
            game.Run("wait 0.1");
            Assert.NotEqual(new Vector3(1, 2, 3), shaker.transform.position);
            game.Run("wait 0.3");
            Assert.Equal(new Vector3(1, 2, 3), shaker.transform.position);

            HeightSpawner spawner = Session.Find<HeightSpawner>("HeightSpawner");
            GameObject spike = Object.Instantiate(spawner.prefabToSpawn).transform.GetChild(0).gameObject;
            Transform cam = Camera.main.transform;
            // One name is placed 20 units left of the camera and one level with it. After 0.1 s
            // only the one behind the camera has been removed.
            GameObject passed = Object.Instantiate(Session.Find<OtherEmployees>("OtherEmployees").EmployeeNamePrefab.gameObject, cam.position - new Vector3(20, 0, -10), Quaternion.identity);
            GameObject seen = Object.Instantiate(Session.Find<OtherEmployees>("OtherEmployees").EmployeeNamePrefab.gameObject, cam.position + new Vector3(0, 0, 10), Quaternion.identity);
            Player player = Player._instance;
            GameObject jump = Object.Instantiate(player.jumpFX);
            GameObject fountain = Object.Instantiate(GameOverScript._instance.coinFountain);
            // The removal order is checked in time steps. The jump effect is gone by 1.4 s. The
            // spike child lasts past 1.4 s but is gone by 1.6 s. The coin fountain, drawn on the
            // UI Particles layer, lasts past 1.6 s but is gone by 2.1 s.
            game.Run("wait 0.1");
            Assert.True(passed == null);
            Assert.True(seen != null);
            Assert.Equal("UI Particles", fountain.GetComponent<Renderer>().sortingLayerName);
            game.Run("wait 1.3");
            Assert.True(spike != null);
            Assert.True(jump == null);
            game.Run("wait 0.2");
            Assert.True(spike == null);
            Assert.True(fountain != null);
            game.Run("wait 0.5");
            Assert.True(fountain == null);

            player.GetComponent<Animator>().enabled = false;
            game.Run("wait 1");
            // With the Animator disabled, TestAudio is added, and at least two FootSteps_ sounds
            // must still be printed within 1.5 s. A direct call then loads and plays such a clip.
            new GameObject("Sound check", typeof(TestAudio));
            string steps = game.Run("wait 1.5");
            Assert.True(steps.Split('\n').Count(l => l.StartsWith("sound FootSteps_")) >= 2);
            player.FootstepSounds();
            Assert.StartsWith("FootSteps_", player.audSrcForSteps.clip.name);
            Assert.True(player.audSrcForSteps.isPlaying);
        }
    }
}
