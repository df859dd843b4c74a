/*
 * Checks the map rules in MapList and MapListManager without any screen, on TestWorld's small
 * tables loaded by the game's real loader. xUnit creates the class once per test, so the
 * constructor boots the world again each time, and variables set with TestWorld.SetTrue do not
 * leak between tests. Battle builds a manager with the army at 200 plus an extra amount, facing
 * the enemy of one point; the judge tests then compare powers on it. Other tests build turn, power
 * and broadcast structs on their own, or run SetMapData and the variable update on a fresh
 * manager.
 */
using System.Linq;
using Xunit;
using ZettaiJoteiToshi;

/// <summary>
/// The map rules that need no screen (MapList.cs, MapListManager.cs), on the tables of TestWorld
/// loaded through the real game loader.
/// </summary>
public class MapRulesTests
{
    public MapRulesTests()
    {
        TestWorld.Boot();
    }

    static Symbol Point(string pointId)
    {
        // Returns null for an unknown point id; the D_SymbolPosition built from it in Battle would
        // then have no row.
        return TestWorld.Db.GetSymbol().Find(x => x.pointid == pointId);
    }

    /// <summary>A manager with army power 200 + extra about to fight the enemy of the point.</summary>
    static MapListManager Battle(string pointId, int extraPower)
    {
        MapListManager m = new MapListManager();
        // InitCombatPower sets the army to 200, as CombatPowerIsFlooredAtZero shows: 200 - 150 =
        // 50.
        m.s_combatPower.InitCombatPower();
        m.s_combatPower.AddCombatPower(extraPower);
        // This sets the point and enemy to fight and, as SetMapDataPaysTheBattleReward shows, a
        // reward that stays pending until the next stage is loaded.
        m.s_battleSet.SetS_BattleSet(new MapList.D_SymbolPosition(Point(pointId)));
        return m;
    }

    // --- turns -------------------------------------------------------------------------------

    [Fact]
    public void AddTurnWithValueClampsBetweenZeroAndClearTurn()
    {
        MapList.S_MapList map = new MapList.S_MapList();
        map.InitS_MapList(1, 10, "over_s1");

        map.AddTurn(12);           // 1 + 12 = 13, clamped to the clear turn
        Assert.Equal(10, map.currentTurnValue);
        Assert.False(map.TurnOver());

        map.AddTurn(-15);          // 10 - 15 = -5, clamped to 0
        Assert.Equal(0, map.currentTurnValue);
    }

    [Fact]
    public void TurnOverOnlyAfterTheClearTurn()
    {
        MapList.S_MapList map = new MapList.S_MapList();
        map.InitS_MapList(2, 3, "over_s2");

        // Starting at 1, two turns reach 3.
        map.AddTurn();
        map.AddTurn();             // turn 3 = clear turn: still playing
        Assert.False(map.TurnOver());

        map.AddTurn();             // turn 4
        Assert.True(map.TurnOver());
    }

    // --- combat power and broadcast ----------------------------------------------------------

    [Fact]
    public void CombatPowerIsFlooredAtZero()
    {
        MapList.S_CombatPower power = new MapList.S_CombatPower();
        power.InitCombatPower();

        power.AddCombatPower(-150);
        Assert.Equal(50, power.combatPowerValue);

        power.AddCombatPower(-60);
        // 50 - 60 would be -10; the floor keeps it at 0.
        Assert.Equal(0, power.combatPowerValue);
    }

    [Fact]
    public void BroadcastCountsDownThenClearsMultiplierAndRaisesDialog()
    {
        MapList.S_BroadTurn broad = new MapList.S_BroadTurn();
        broad.SetS_BroadCast(TestWorld.Db.GetBroadCastScript(1)); // 2 turns at +25 %
        broad.dialogFlag = false;                                 // the map has shown the start

        // The first turn leaves one turn with the 25 bonus still active.
        broad.AddTurn();
        Assert.Equal((1, 25, false, true), (broad.turnValue, broad.powerValue, broad.dialogFlag, broad.CheckBroadCastData()));

        // On the last turn the count and bonus drop to 0, and dialogFlag is set again so the map
        // can announce the end.
        broad.AddTurn();
        Assert.Equal((0, 0, true, false), (broad.turnValue, broad.powerValue, broad.dialogFlag, broad.CheckBroadCastData()));
    }

    // --- battle judge ------------------------------------------------------------------------

    [Fact]
    public void TieIsALoss_CharacterPowerCounts_BroadcastBonusRaisesOnlyAnEnemyOnAir()
    {
        MapListManager m = Battle("p_a", 0);          // 200 against 200
        Assert.False(m.GetBattleJudgeResult());
        // S_CharaValue(2, 1) adds one power to the army for the judge.
        m.s_charaValue.Add(2, new MapList.S_CharaValue(2, 1));
        Assert.True(m.GetBattleJudgeResult());        // 201 against 200

        // Army 240 against two enemies of 200 while a +25 % broadcast runs.
        MapListManager onAir = Battle("p_tv", 40);
        onAir.s_broadTurn.SetS_BroadCast(TestWorld.Db.GetBroadCastScript(1));
        // p_tv's enemy is on air, so the broadcast bonus raises it.
        Assert.False(onAir.GetBattleJudgeResult());   // 200 + 50 = 250 > 240
        // Same army and broadcast against p_a, whose enemy is not raised by it.
        MapListManager plain = Battle("p_a", 40);
        plain.s_broadTurn.SetS_BroadCast(TestWorld.Db.GetBroadCastScript(1));
        Assert.True(plain.GetBattleJudgeResult());    // 200 < 240
    }

    // --- stage data --------------------------------------------------------------------------

    [Fact]
    public void SetMapDataOpensTheNeighboursOfTheStartPoint()
    {
        MapListManager m = new MapListManager();
        m.SetMapData(1);

        Assert.Equal((1, 10, 1, "over_s1"), (m.s_mapList.stageId, m.s_mapList.clearTurnValue, m.s_mapList.currentTurnValue, m.s_mapList.turnOverLabel));
        // Only the start point's neighbours open; p_tv is not one of them and stays closed.
        Assert.Equal("p_start:open,clear p_a:open p_b:open p_tv:-",
            string.Join(" ", m.s_symbolList.Values.Select(s =>
                s.pointId + ":" + (s.openFlag ? "open" : "-") + (s.clearFlag ? ",clear" : ""))));
        Assert.Equal(200, m.s_combatPower.combatPowerValue);  // entering stage 1 resets the army
        Assert.Empty(m.t_dialogList);
    }

    [Fact]
    public void SetMapDataPaysTheBattleReward()
    {
        // Battle leaves a reward of 30 for p_a pending in the battle set.
        MapListManager m = Battle("p_a", 0);            // 200, reward 30 pending
        m.SetMapData(2);

        // The reward is added to the 200 once the next stage is entered.
        Assert.Equal(230, m.s_combatPower.combatPowerValue);
        // The payout queues one mes_info01 notice with value "-1".
        Assert.Equal(("mes_info01", "-1"), (m.t_dialogList.Single().dialogName, m.t_dialogList.Single().dialogValue));
        // The battle set is emptied after paying, so the reward cannot be paid twice.
        Assert.Equal((string.Empty, string.Empty, 0), (m.s_battleSet.pointId, m.s_battleSet.enemyId, m.s_battleSet.enemyValue));
        Assert.True(m.s_symbolList["s2_x"].openFlag);
    }

    // --- variables ---------------------------------------------------------------------------

    [Fact]
    public void UpdateVariablesGoesToTheLastTrueMapInRowOrder()
    {
        // Map rows are stored 3, 1, 2: with 3 and 1 open the last true one is stage 1.
        TestWorld.SetTrue("open_s3", "open_s1");
        MapListManager m = new MapListManager();
        // The variable table must be built by InitD_VariableValue before UpdateD_VariableValue can
        // read it.
        m.InitD_VariableValue();
        m.UpdateD_VariableValue();

        Assert.Equal((1, 10), (m.s_mapList.stageId, m.s_mapList.clearTurnValue));
        Assert.Empty(m.t_dialogList);
    }

    [Fact]
    public void UpdateVariablesQueuesTheSkullEventDialog()
    {
        TestWorld.SetTrue("skull_seen");
        MapListManager m = new MapListManager();
        m.InitD_VariableValue();
        m.UpdateD_VariableValue();

        MapList.T_DialogList dialog = m.t_dialogList.Single();
        // The dialog's value is the skull event's turns left, here 3, and it carries no lock
        // point.
        Assert.Equal(("mes_bad01", "3", string.Empty), (dialog.dialogName, dialog.dialogValue, dialog.lockPointId));
        Assert.Equal(("e_skull", 3, "over_skull"), (m.s_skullEvent.enemyId, m.s_skullEvent.RemainingTurn, m.s_skullEvent.turnOverLabel));
        Assert.Equal(-1, m.s_mapList.stageId);           // no map variable true: no stage
    }

    // --- character achievement ---------------------------------------------------------------

    [Fact]
    public void CharaAchievementSumsConsecutiveRowsOfOneButton()
    {
        // Buttons 1 (10), 0 (99, skipped), 1 (5), 2 (7), 3 (4).
        MapListManager m = new MapListManager();

        // Button 0 rows count for nothing, so the two button 1 rows on either side of one sum
        // together: 10 + 5 = 15.
        Assert.Equal("1:15 2:7 3:4",
            string.Join(" ", m.d_charaPowerValue.Select(p => p.Key + ":" + p.Value.powerValue)));
    }
}
