/*
 * Two tests of what the difficulty director spawns and what touching each spawn does. The first
 * runs 40 steps of 0.2 s with debug mode, god mode and an early insurance time, gathers every
 * transform name seen, and expects drops, money, birds, aliens, pits and insurance. The second
 * turns spawning and milestones off, places each prefab beside the player and checks money,
 * insurance, difficulty and gradient, then that lowering the spawner's minimum height makes one
 * spike appear ahead.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class PickupTests
{
    [Fact]
    public void DirectorSpawnsDropsMoneyEnemiesPitsAndInsurance()
    {
        using (var game = new Session())
        {
            game.ToMenu();
            Assert.Contains("sound BirdSpawn", game.StartRun());
            Player._instance.HeightOffset = 100f;
            DifficultyController difficulty = DifficultyController._instance;
            difficulty.DebugMode = true;
            difficulty.nextInsurance = 1f;
            HUDScript._instance.GODMODE = true;
            var seen = new HashSet<string>();
            for (int i = 0; i < 40; i++)
            {
                game.Survive(0.2f);
                // Names are gathered after every step, since a spawn may be gone again by the end
                // of the loop.
                foreach (Transform t in Object.FindObjectsOfType<Transform>()) seen.Add(t.name);
            }

            Assert.Contains(seen, n => n.StartsWith("Bull") || n.StartsWith("Bear"));
            Assert.Contains(seen, n => n.StartsWith("Money"));
            Assert.Contains("Bird(Clone)", seen);
            Assert.Contains("Alien(Clone)", seen);
            Assert.Contains("Pit(Clone)", seen);
            Assert.Contains("Insurance(Clone)", seen);
            Assert.Contains("Difficulty Rating : ", game.Run("look"));
        }
    }

    static string Touch(Session game, GameObject prefab)
    {
        // Placed 0.3 units right of and below the player; the output of the following 0.1 s wait
        // is returned so its sound and achievement lines can be checked.
        Vector3 at = Player._instance.transform.position + new Vector3(0.3f, -0.3f, 0f);
        Object.Instantiate(prefab, at, Quaternion.identity);
        return game.Run("wait 0.1");
    }

    [Fact]
    public void PickupsChangeMoneyInsuranceAndDifficulty()
    {
        using (var game = new Session())
        {
            game.ToMenu();
            game.StartRun();
            DifficultyController difficulty = DifficultyController._instance;
            difficulty.enabled = false;
            difficulty.HeightDifficultyModifier = 0f;
            MilestoneController._instance.enabled = false;
            HUDScript hud = HUDScript._instance;
            // With the drain at zero and spawning and milestones off, money changes only through
            // the pickups touched below.
            hud.ScoreDecrementAmount = 0;
            game.Run("wait 2");
            int money = hud.CurrScore;

            Assert.Contains("sound Money_Pickup", Touch(game, difficulty.PrefabMoneyMed));
            string hit = Touch(game, difficulty.Bird);
            Assert.Contains("sound PowerDown", hit);
            Assert.Contains("achievement BIRD_ACHIEVEMENT_ID +1", hit);
            game.Run("wait 1");
            // Medium money adds 10 and a bird takes 15, so the start value ends 5 lower.
            Assert.Equal(money + 10 - 15, hud.CurrScore);

            Assert.Contains("sound Insurance", Touch(game, difficulty.prefabInsurance));
            Assert.True(Player._instance.isInsuredFor > 9f);
            Touch(game, difficulty.Alien);
            // The insurance covers the first alien, shown by a COVERED! text, and is then used up;
            // the second alien costs 30, leaving start − 5 − 30.
            Assert.Contains(Object.FindObjectsOfType<TextMesh>(), t => t.text.Contains("COVERED!"));
            Assert.Equal(0f, Player._instance.isInsuredFor);
            Touch(game, difficulty.Alien);
            game.Run("wait 1");
            Assert.Equal(money + 10 - 15 - 30, hud.CurrScore);

            float before = difficulty.GetDifficulty();
            string bull = Touch(game, difficulty.Bull2);
            Assert.Contains("sound BarRaise_A", bull);
            Assert.Contains("achievement ACHIEVEMENT_ID_PLACEHOLDER +1", bull);
            Assert.True(difficulty.GetGradient() > 0f);
            // A Bull2 lowers difficulty by exactly 0.2 and turns the gradient positive; after 2.5
            // s a Bear3 turns it negative.
            Assert.Equal(before - 0.2f, difficulty.GetDifficulty(), 3);
            game.Run("wait 2.5");
            Assert.Contains("sound BarDrop_Lo", Touch(game, difficulty.Bear3));
            Assert.True(difficulty.GetGradient() < 0f);

            HeightSpawner spawner = Session.Find<HeightSpawner>("HeightSpawner");
            game.Run("wait 1");
            Assert.DoesNotContain(Object.FindObjectsOfType<SpikeFeedback>(), s => true);
            // With its default bound no spike appears; lowering the bound to -100 gives exactly
            // one within 0.1 s, 5 to 9 units ahead of the player.
            spawner.playerMinHeight = -100f;
            game.Run("wait 0.1");
            SpikeFeedback spike = Object.FindObjectsOfType<SpikeFeedback>().Single();
            Assert.InRange(spike.transform.parent.position.x - Player._instance.transform.position.x, 5f, 9f);
        }
    }
}
