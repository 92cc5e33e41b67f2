/*
 * Calls the script's trigger helpers one at a time, without running Main, and reads back the
 * triggers, groupings and units they add to RandomMap. Some tests load sample.scn directly so that
 * areas and map size exist. The wave tests run the whole Main through TestMap.
 */
using BaseClasses;
using RTSEngine;
using RTSLoader;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Xunit;

public class TriggerTests {
    private readonly RMScript m_Script;

    /// <summary>
    /// xUnit builds a new instance for every test, so each test starts from a reset RandomMap with
    /// seed 11 and a fresh script.
    /// </summary>
    public TriggerTests() {
        RandomMap.Reset(11);
        m_Script = new RMScript();
    }

    [Fact]
    public void EffectWrappersAddTheirEffectToTheCurrentTrigger() {
        // The returned ID is used as an index into Triggers, which matches because AddTrigger
        // numbers triggers by their position.
        int id = m_Script.CreateTrigger("effects", false);
        m_Script.TriggerEffect_PlayerDestroyAllUnits(2);
        m_Script.TriggerEffect_ModifyUnit();
        m_Script.TriggerEffect_ArmyDeploy(2, 1, "Ja_Siege_Ram", "1,0,2", 3, "true");

        Trigger trigger = RandomMap.Triggers[id];
        Assert.Equal("effects", trigger.Name);
        Assert.False(trigger.Active);
        Assert.Equal(new[] { "Player Destroy All Units", "Modify Unit", "Army Deploy" }, trigger.Effects.Select(effect => effect.Name));
        Assert.Equal("2", trigger.Effects[0].Params["Player"]);
        Dictionary<string, string> deploy = trigger.Effects[2].Params;
        // Parameters not passed still get values: Heading comes out as "0". SrcArmy joins player
        // and army as "2,1", the same form SetTriggerEffectParamArmy writes.
        Assert.Equal(new[] { "2,1", "Ja_Siege_Ram", "1,0,2", "3", "0", "true" }, new[] { "SrcArmy", "ProtoName", "Location", "Count", "Heading", "Clear" }.Select(name => deploy[name]));
    }

    [Fact]
    public void SetAttackCompleteStopsWavesAtOnceOrAfterItsDelay() {
        // Each call makes its own trigger, numbered by call order as _1 and _2. A zero delay runs
        // immediately with no condition, while 90 seconds becomes a Timer condition.
        m_Script.UtilsAH_SetAttackComplete(0.0f);
        m_Script.UtilsAH_SetAttackComplete(90.0f);

        Trigger now = TestMap.Find("UtilsAH_ATTACK_COMPLETE_1");
        Assert.True(now.RunImmediately);
        Assert.Empty(now.Conditions);
        Trigger later = TestMap.Find("UtilsAH_ATTACK_COMPLETE_2");
        Assert.False(later.RunImmediately);
        Assert.Equal("90", TestMap.Item(later.Conditions, "Timer").Params["Seconds"]);
        Assert.All(new[] { now, later }, trigger => Assert.Equal("1", TestMap.Item(trigger.Effects, "Quest Var Set").Params["Value"]));
    }

    [Fact]
    public void OnlyTheFirstMaxDeployedTroopCountCounts() {
        m_Script.UtilsAH_SetMaxDeployedTroopCount(50);
        // The second call adds no trigger, so Single finds only the first. The limit stays at 50,
        // not 80.
        m_Script.UtilsAH_SetMaxDeployedTroopCount(80);

        Trigger limit = RandomMap.Triggers.Single();
        Assert.Equal("ATTACK_TROOPS_TOTAL", limit.Name);
        Dictionary<string, string> check = TestMap.Item(limit.Conditions, "Quest Var Check").Params;
        Assert.Equal(new[] { "ATTACK_TROOPS_TOTAL", ">=", "50" }, new[] { check["QVName"], check["Op"], check["Value"] });
        Dictionary<string, string> set = TestMap.Item(limit.Effects, "Quest Var Set").Params;
        Assert.Equal(new[] { "ATTACK_COMPLETE", "1" }, new[] { set["QVName"], set["Value"] });
    }

    [Fact]
    public void AreaTriggerStringIsAPointInsideTheAreaOrZero() {
        // Loading the scenario directly sets the map size and named areas that the conversion
        // needs.
        RandomMap.InitializeFromScenario("sample.scn");
        Area area = RandomMap.FindArea("Quest_Area_A");

        // The point is random, so twenty draws are checked. Each must have Y 0 and lie no farther
        // from the centre than the radius minus the 20 meter margin, plus a small float tolerance.
        for (int i = 0; i < 20; i++) {
            float[] point = m_Script.UtilsAH_ConvertAreaToTriggerString("Quest_Area_A", 20.0f).Split(',').Select(value => float.Parse(value, CultureInfo.InvariantCulture)).ToArray();
            Assert.Equal(0.0f, point[1]);
            Assert.InRange(Math.Sqrt(Math.Pow(point[0] - area.X, 2) + Math.Pow(point[2] - area.Z, 2)), 0.0, area.Radius - 20.0f + 0.001);
        }
        // An area name that cannot be found gives the origin string "0,0,0".
        Assert.Equal("0,0,0", m_Script.UtilsAH_ConvertAreaToTriggerString("Missing_Area"));
    }

    [Fact]
    public void GroupingIsPlacedAtTheFractionOfItsMeters() {
        RandomMap.InitializeFromScenario("sample.scn");
        m_Script.UtilsAH_AddGrouping(2, "camp_grouping", 100.0f, 300.0f, "CAMP_", 7, true);
        // A call with an empty file name adds no grouping, so Assert.Single still sees only the
        // first.
        m_Script.UtilsAH_AddGrouping(2, "", 100.0f, 300.0f, "CAMP_", 8, true);

        Grouping grouping = Assert.Single(RandomMap.Groupings);
        Assert.Equal("CAMP_7_GROUPING_", grouping.Name);
        // The name joins the prefix, the number and "_GROUPING_". The test expects 100 and 300
        // meters to come out as map fractions 0.25 and 0.75, with rotation toward the centre.
        Assert.Equal(new object[] { "camp_grouping", 2, 0.25f, 0.75f, GroupingRotationType._toCenter }, new object[] { grouping.File, grouping.Player, grouping.X, grouping.Z, grouping.RotationType });
    }

    [Fact]
    public void WavesWaitTheirDelayMoveReliablyAndLoopOnceTheArmyIsDead() {
        TestMap.RunMain("sample.scn");

        // No delay: the deploy is active at once. A delay: its timer fires the inactive deploy.
        Assert.True(TestMap.Find("UtilsAH_A1001_DEPLOY").Active);
        Assert.Null(TestMap.Find("UtilsAH_A1001_DELAY"));
        Trigger deploy = TestMap.Find("UtilsAH_A1002_DEPLOY");
        Assert.False(deploy.Active);
        Trigger delay = TestMap.Find("UtilsAH_A1002_DELAY");
        Assert.True(delay.Active);
        Assert.Equal("15", TestMap.Item(delay.Conditions, "Timer").Params["Seconds"]);
        Assert.Equal(deploy.ID.ToString(), TestMap.Item(delay.Effects, "Fire Event").Params["EventID"]);
        // The deploy fires the move and the loop; the move's end restarts the move itself.
        Trigger move = TestMap.Find("UtilsAH_A1002_MOVE_0");
        Trigger loop = TestMap.Find("UtilsAH_A1002_LOOP");
        // The deploy fires the move first, then the loop, in that order.
        Assert.Equal(new[] { move.ID.ToString(), loop.ID.ToString() }, deploy.Effects.Where(effect => effect.Name == "Fire Event").Select(effect => effect.Params["EventID"]));
        Assert.Equal("Defensive", TestMap.Item(deploy.Effects, "Army Set Stance").Params["Stance"]);
        Assert.False(move.Active);
        // The Army Move effect fires the move trigger's own ID on arrival, which is what restarts
        // the move.
        Assert.Equal(move.ID.ToString(), TestMap.Item(move.Effects, "Army Move").Params["EventID"]);
        // The loop deploys again 30 s later, once the army is dead.
        Assert.False(loop.Active);
        Assert.Equal("30", TestMap.Item(loop.Conditions, "Timer").Params["Seconds"]);
        // The loop checks the same army the deploy fills, then fires the deploy again after 30
        // seconds.
        Assert.Equal(TestMap.Item(deploy.Effects, "Army Deploy").Params["SrcArmy"], TestMap.Item(loop.Conditions, "Army Is Dead").Params["SrcArmy"]);
        Assert.Equal(deploy.ID.ToString(), TestMap.Item(loop.Effects, "Fire Event").Params["EventID"]);
    }

    [Fact]
    public void DeploySkipsEmptyCountsAndKeepsMaintainCountsUnderPopulationAndAttackLimits() {
        Dictionary<string, int> units = new Dictionary<string, int> { { "Gr_Infantry_AntiCavalry", 0 }, { "Gr_Siege_Ram", 3 } };
        // The zero count for anti-cavalry must produce no Army Deploy effect. The false argument
        // leaves out the army-dead check, and 6 is the count kept on the map.
        int id = m_Script.UtilsCT_spawnAndReliablyMove(2, "wave", units, 0.0f, 30, new Vector<float>(10.0f, 20.0f), new Vector<float>(200.0f, 200.0f), false, "Aggressive", 6);

        Trigger deploy = RandomMap.Triggers[id];
        Dictionary<string, string> unit = TestMap.Item(deploy.Effects, "Army Deploy").Params;
        // The Vector's X and Z become "10,0,20", with Y fixed at 0.
        Assert.Equal(new[] { "Gr_Siege_Ram", "3", "10,0,20" }, new[] { unit["ProtoName"], unit["Count"], unit["Location"] });
        Dictionary<string, string> maintain = TestMap.Item(deploy.Conditions, "Player Unit Count").Params;
        Assert.Equal(new[] { "Gr_Siege_Ram", "<=", "6" }, new[] { maintain["ProtoUnit"], maintain["Op"], maintain["Value"] });
        // Alongside the maintain cap of at most 6 rams, the deploy also requires population under
        // 180 and ATTACK_COMPLETE still at 0.
        Assert.Equal(new[] { "<", "180" }, new[] { TestMap.Item(deploy.Conditions, "Player Population").Params["Op"], TestMap.Item(deploy.Conditions, "Player Population").Params["Value"] });
        Assert.Equal("0", TestMap.Item(deploy.Conditions, "Quest Var Check").Params["Value"]);
        // Attack management starts ATTACK_COMPLETE at 0; without the army check the loop is a timer alone.
        Assert.True(TestMap.Find("UtilsAH_ATTACK_COMPLETE_1").RunImmediately);
        // The first wave is numbered 1001. Because the army check was turned off, its loop has no
        // Army Is Dead condition.
        Assert.DoesNotContain(TestMap.Find("UtilsAH_A1001_LOOP").Conditions, condition => condition.Name == "Army Is Dead");
    }
}
