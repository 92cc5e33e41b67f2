/*
 * Runs the map script's Main on the sample scenario, with a fixed seed and fixed civs, and checks
 * what it left in RandomMap's static lists: status lines, triggers, areas, units and replacements.
 * TestMap does the shared setup, and TriggerTests uses it too. Because that state is static, test
 * parallelization is turned off for the assembly; otherwise one test's Reset would clear another
 * test's map partway through.
 */
using RTSEngine;
using RTSLoader;
using System.Collections.Generic;
using System.Linq;
using Xunit;

// The engine stand-in keeps one map's state in static lists.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class TestMap {
    /// <summary>
    /// Runs Main as the example does: player 1 norse (3), the ally japanese (1), and each possible
    /// enemy its own civ (2 celts, 4 charge, 5 heres).
    /// </summary>
    public static RMScript RunMain(string strScenario) {
        // Seeding with 7 makes each run draw the same sequence from RandomMap's generator, so
        // random placements repeat from run to run.
        RandomMap.Reset(7);
        // With null, no scenarioFile variable is set, so the script's VariableGet lookup falls
        // back to its default. MainWithoutScenarioFileStopsBeforeTheMap relies on this.
        if (strScenario != null) {
            RandomMap.Variables["scenarioFile"] = strScenario;
        }
        RandomMap.PlayerCivs[1] = 3;
        RandomMap.PlayerCivs[2] = 2;
        RandomMap.PlayerCivs[3] = 1;
        RandomMap.PlayerCivs[4] = 4;
        RandomMap.PlayerCivs[5] = 5;
        RMScript script = new RMScript();
        script.Main();
        return script;
    }

    /// <summary>
    /// SingleOrDefault gives null when no trigger has the name and throws when two do. A lookup
    /// through Find therefore also checks that trigger names are unique.
    /// </summary>
    public static Trigger Find(string strName) {
        return RandomMap.Triggers.SingleOrDefault(trigger => trigger.Name == strName);
    }

    /// <summary>
    /// Single throws unless exactly one item has the name, so an assertion made through Item also
    /// requires that the condition or effect appears once.
    /// </summary>
    public static TriggerItem Item(List<TriggerItem> items, string strName) {
        return items.Single(item => item.Name == strName);
    }
}

public class MapTests {

    [Fact]
    public void MainBuildsTheQuestMapOnTheSampleScenario() {
        TestMap.RunMain("sample.scn");

        // The last status line marks how Main ended. Here it must be the success message, not the
        // scenarioFile failure.
        Assert.Equal("Done.", RandomMap.StatusLines.Last());
        List<Trigger> deploys = RandomMap.Triggers.Where(trigger => trigger.Name.EndsWith("_DEPLOY")).ToList();
        Assert.Equal(31, deploys.Count);
        // Only the ram strike, the last wave, waits for player 1's level 7.
        Trigger ram = deploys.Last();
        Assert.Contains("Ram", TestMap.Item(ram.Effects, "Army Deploy").Params["ProtoName"]);
        Assert.Equal("7", TestMap.Item(ram.Conditions, "Player Level").Params["Value"]);
        // Exactly one of the 31 deploys may carry a Player Level condition, so no other wave is
        // gated by level.
        Assert.Single(deploys, trigger => trigger.Conditions.Any(condition => condition.Name == "Player Level"));
        // The scenario's objects are on the map, in the replacements' civs.
        Assert.Contains(RandomMap.Units, unit => unit.Type == "Ja_Bldg_TownCenter" && unit.Player == 3 && unit.ClassName == "questTargets");
        Assert.Contains(RandomMap.Units, unit => unit.Type == "No_Civ_Caravan" && unit.Player == 1);
        // No Gr_ or Ce_ type may remain: every scenario object of those prefixes was replaced
        // before loading.
        Assert.DoesNotContain(RandomMap.Units, unit => unit.Type.StartsWith("Gr_") || unit.Type.StartsWith("Ce_"));
    }

    [Fact]
    public void MainWithoutScenarioFileStopsBeforeTheMap() {
        TestMap.RunMain(null);

        // Without a scenario, Main's last status is the failure message, and no areas or deploy
        // triggers are built.
        Assert.Equal("Failed to load. Invalid scenarioFile.", RandomMap.StatusLines.Last());
        Assert.Empty(RandomMap.Areas);
        Assert.DoesNotContain(RandomMap.Triggers, trigger => trigger.Name.EndsWith("_DEPLOY"));
    }

    [Fact]
    public void CivUnitsFollowThePlayerTheyAreAskedFor() {
        TestMap.RunMain("sample.scn");

        // The ally's civ for the base, player 1's for the Ce buildings.
        Assert.Equal("Ja_Bldg_TownCenter", RandomMap.Replacements["Gr_Bldg_TownCenter"]);
        Assert.Equal("Ja_Bldg_LookoutTower", RandomMap.Replacements["Gr_Bldg_LookoutTower"]);
        Assert.Equal("Ja_Bldg_Barracks", RandomMap.Replacements["Gr_Bldg_Barracks"]);
        Assert.Equal("No_Bldg_Market", RandomMap.Replacements["Ce_Bldg_Market"]);
        Assert.Equal("No_Bldg_ArcheryRange", RandomMap.Replacements["Ce_Bldg_ArcheryRange"]);
        // The age tech and the market pop are player 1's (norse row).
        Assert.Equal("830", TestMap.Item(TestMap.Find("ageUpPlayer").Effects, "Set Tech Status").Params["TechID"]);
        Assert.Equal("No_Bldg_Market", TestMap.Item(TestMap.Find("modifyMarketPop").Effects, "Modify ProtoUnit").Params["ProtoUnit"]);
        // The waves are the enemy's civ, one unit name for each class and role.
        int enemy = RandomMap.Armies.Keys.Single();
        // The array is indexed by civ number: civ 2 gives "Ce_", civ 4 gives "Ch_", civ 5 gives
        // "He_".
        string prefix = new[] { "Gr", "Ja", "Ce", "No", "Ch", "He" }[RandomMap.PlayerCivs[enemy]] + "_";
        // Collects the unit names of every Army Deploy effect across all triggers, with repeats
        // removed.
        List<string> units = RandomMap.Triggers.SelectMany(trigger => trigger.Effects).Where(effect => effect.Name == "Army Deploy").Select(effect => effect.Params["ProtoName"]).Distinct().ToList();
        // Both sides are sorted, so order does not matter. Equality means the waves use exactly
        // these four units in the enemy's prefix, with none extra.
        Assert.Equal(new[] { "Infantry_AntiCavalry", "Infantry_AntiInfantry", "Cavalry_AntiCavalry", "Siege_Ram" }.Select(unit => prefix + unit).OrderBy(unit => unit), units.OrderBy(unit => unit));
    }

    [Fact]
    public void MapIsForestWithClearingsOfTheTerrainInUse() {
        RMScript script = TestMap.RunMain("sample.scn");

        TerrainData terrain = script.terrainList["Greek Inland"];
        Assert.NotEqual(terrain.BaseMix, terrain.ForestMix);
        // FindArea returns the last area of that name. The whole base map is painted with forest,
        // and the clearings below carry the base mix.
        Assert.Equal(terrain.ForestMix, RandomMap.FindArea("BaseMap").Mix);
        List<Area> clearings = RandomMap.Areas.Where(area => area.Name.StartsWith("OT_")).ToList();
        // Areas named with the OT_ prefix are the clearings. This sample and seed give 61 of them,
        // each with the base mix.
        Assert.Equal(61, clearings.Count);
        Assert.All(clearings, area => Assert.Equal(terrain.BaseMix, area.Mix));
    }

    [Fact]
    public void GuildTiersFollowPlayerLevel() {
        TestMap.RunMain("sample.scn");

        Trigger start = TestMap.Find("UtilsGT_PreInit");
        // The pre-init trigger runs at once and sets eight techs to status 2, one per tier.
        Assert.True(start.RunImmediately);
        Assert.Equal(8, start.Effects.Count(effect => effect.Name == "Set Tech Status" && effect.Params["Status"] == "2"));
        for (int tier = 1; tier <= 8; tier++) {
            Trigger trigger = TestMap.Find("UtilsGT_" + (1000 + tier));
            Assert.True(trigger.Active);
            // Tier n needs player level 5n and sets the quest variable to n. For example, trigger
            // UtilsGT_1003 needs level 15 and sets 3.
            Assert.Equal((tier * 5).ToString(), TestMap.Item(trigger.Conditions, "Player Level").Params["Value"]);
            Assert.Equal(tier.ToString(), TestMap.Item(trigger.Effects, "Quest Var Set").Params["Value"]);
        }
        // Only eight tiers exist, so no trigger is numbered 1009.
        Assert.Null(TestMap.Find("UtilsGT_1009"));
    }
}
