/*
 * Tests the player's movement and the terrain generation by running a Session and inspecting the
 * player, the segments and the printed output. One test covers jumping, diving, the singleton
 * player and the stock-price label. The other covers segment recycling, slopes from a difficulty
 * influencer, and pits that become solid again once passed.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class TerrainTests
{
    [Fact]
    public void PlayerJumpsWhenGroundedDivesInTheAirAndShowsHisStockPrice()
    {
        using (var game = new Session())
        {
            game.ToMenu();
            game.StartRun();
            Player player = Player._instance;
            Assert.True(player.RigidbodyComp.velocity.x > 5f);
            // A second Player copy is instantiated, yet after a frame _instance still points to
            // the first one.
            Object.Instantiate(player.gameObject);
            game.Run("wait 0.02");
            Assert.Same(player, Player._instance);
            while (!player.IsGrounded()) game.Run("wait 0.02");
            float ground = player.transform.position.y;

            // Space plays one of three jump sounds and lifts the player more than 0.8 units within
            // 0.3 s. Mouse0 in the air then dives at a speed below -20, and a landing sound
            // follows within a second.
            string jump = game.Run("key space", "wait 0.3");
            Assert.Matches("sound Player_Jump_(Lo|Mid|Hi)", jump);
            Assert.True(player.transform.position.y > ground + 0.8f);

            Assert.Contains("sound Player_Dive", game.Run("key mouse0", "wait 0.02"));
            Assert.True(player.RigidbodyComp.velocity.y < -20f);
            Assert.Contains("sound Player_Landing", game.Run("wait 1"));

            string price = player.GetBonusPrice().ToString("F0");
            // The price is printed with no decimals. A HeightOffset of -100 wraps the number in
            // the red colour tag.
            Assert.Contains("STOCK PRICE: <color=#33DD33>$</color>" + price + "<size=40>k</size>", game.Run("look"));
            player.HeightOffset = -100f;
            price = player.GetBonusPrice().ToString("F0");
            Assert.Contains("STOCK PRICE: <color=#33DD33>$</color><color=#DD3333>" + price + "</color><size=40>k</size>", game.Run("wait 0.02", "look"));
        }
    }

    [Fact]
    public void SegmentsComeBackOnTheRightShapedByTheDifficultyWithPits()
    {
        using (var game = new Session())
        {
            game.ToMenu();
            SegmentController terrain = SegmentController._instance;
            Segment first = terrain.Segments[0];
            Segment right = terrain.GetLastSegmentOnRight();
            // Waits until the first segment is recycled. It must then sit exactly 1 unit right of
            // the previous rightmost segment, be the new rightmost itself, and be flat at the
            // menu.
            while (first.transform.position.x < right.transform.position.x)
            {
                right = terrain.GetLastSegmentOnRight();
                game.Run("wait 0.02");
            }
            Assert.Equal(right.transform.position.x + 1f, first.transform.position.x, 3);
            Assert.Same(first, terrain.GetLastSegmentOnRight());
            Assert.Equal(first.GetTopLeft().y, first.GetTopRight().y, 3);

            game.StartRun();
            DifficultyController difficulty = DifficultyController._instance;
            // After this influencer, the newest segment rises by more than 0.3 units across its
            // width, uses the Increment material, and the up particle system is active.
            difficulty.AddNewInfluencer(1f, 0f, 3f, 0f);
            game.Run("wait 0.5");
            Segment rising = terrain.GetLastSegmentOnRight();
            Assert.True(rising.GetTopRight().y - rising.GetTopLeft().y > 0.3f);
            Assert.Equal("Increment", rising.GetComponent<MeshRenderer>().sharedMaterial.name);
            Assert.True(terrain.UpPS.gameObject.activeSelf);

            // A pit time of zero opens a pit within 0.5 s. The pit segment is a trigger on layer 1
            // with the Pit material.
            difficulty.NextPitTime = 0f;
            game.Run("wait 0.5");
            Segment pit = terrain.Segments.First(s => s.PolyColl.isTrigger);
            Assert.Equal(1, pit.gameObject.layer);
            Assert.Equal("Pit", pit.GetComponent<MeshRenderer>().sharedMaterial.name);
            float x = pit.transform.position.x;
            while (pit.transform.position.x <= x && !Player._instance.gameOver) game.Survive(0.1f);
            Assert.False(Player._instance.gameOver);
            Assert.False(pit.PolyColl.isTrigger);
            Assert.Equal(8, pit.gameObject.layer);
        }
    }
}
