/*
 * Builds scenario triggers and map objects for a random map script. Thin wrappers add one named
 * effect or condition to whichever trigger is current and fill in its parameters. The UtilsAH and
 * UtilsCT helpers link such triggers by ID into attack waves that deploy an army, move it and
 * deploy it again. These waves are gated by the ATTACK_COMPLETE quest variable, and the troops
 * they deploy are counted in ATTACK_TROOPS_TOTAL. Main runs setup: it queues the start techs,
 * registers civ-matching object replacements and a terrain, loads the scenario named by the
 * scenarioFile variable, places quest targets and adds guild-tier triggers. Because every wrapper
 * writes to the current trigger, the order of helper calls decides which trigger later additions
 * land on.
 */
using BaseClasses;
using RTSEngine;
using RTSLoader;
using System;
using System.Collections.Generic;

public partial class RMScript : RandomMap {

    #region =========================================== TRIGGER API : EFFECTS ===========================================

    /// <summary>
    /// Each effect wrapper follows the same pattern. AddTriggerEffect appends a named effect to the
    /// current trigger, which is the one last made by CreateTrigger or chosen by SwitchToTrigger.
    /// The Set...Param calls carry no handle, so they fill that effect's parameters by name. Armies
    /// are addressed by owner and army ID, and positions are trigger location strings such as those
    /// from GetTriggerLocationString.
    /// </summary>
    public void TriggerEffect_AICreateDefendPlan(int armyPlayerID, int armyID, string strPlanName, string strPos, float engageRange, int evaluationFrequency, float gatherDist) {
        RandomMap.AddTriggerEffect("AI Create Defend Plan");
        RandomMap.SetTriggerEffectParamArmy("SrcArmy", armyPlayerID, armyID);
        RandomMap.SetTriggerEffectParam("PlanName", strPlanName);
        RandomMap.SetTriggerEffectParam("Area", strPos);
        RandomMap.SetTriggerEffectParamFloat("EngageRange", engageRange);
        RandomMap.SetTriggerEffectParamInt("EvaluationFrequency", evaluationFrequency);
        RandomMap.SetTriggerEffectParamFloat("GatherDistance", gatherDist);
    }

    public void TriggerEffect_QuestVarEcho(string strQuestVar) {
        RandomMap.AddTriggerEffect("Quest Var Echo");
        RandomMap.SetTriggerEffectParam("QVName", strQuestVar);
    }

    /// <summary>
    /// strOp is passed through as text. The helpers pass "+" here to add each deployed unit count
    /// to ATTACK_TROOPS_TOTAL.
    /// </summary>
    public void TriggerEffect_QuestVarModify(string strQuestVar, string strOp, int val) {
        RandomMap.AddTriggerEffect("Quest Var Modify");
        RandomMap.SetTriggerEffectParam("QVName", strQuestVar);
        RandomMap.SetTriggerEffectParam("Oper", strOp);
        RandomMap.SetTriggerEffectParamInt("Value", val);
    }

    /// <summary>
    /// The helpers use this to set ATTACK_COMPLETE to 0 or 1, and to write the guild tier into the
    /// quest variable named by _gtPlayerTier.
    /// </summary>
    public void TriggerEffect_QuestVarSet(string strQuestVar, int val) {
        RandomMap.AddTriggerEffect("Quest Var Set");
        RandomMap.SetTriggerEffectParam("QVName", strQuestVar);
        RandomMap.SetTriggerEffectParamInt("Value", val);
    }

    public void TriggerEffect_QuestObjectiveFail(int questID, string strObjectiveName) {
        RandomMap.AddTriggerEffect("Quest Objective : Fail");
        RandomMap.SetTriggerEffectParamInt("QuestID", questID);
        RandomMap.SetTriggerEffectParam("ObjectiveName", strObjectiveName);
    }

    public void TriggerEffect_QuestObjectiveComplete(int questID, string strObjectiveName) {
        RandomMap.AddTriggerEffect("Quest Objective : Complete");
        RandomMap.SetTriggerEffectParamInt("QuestID", questID);
        RandomMap.SetTriggerEffectParam("ObjectiveName", strObjectiveName);
    }

    public void TriggerEffect_ForbidAndDisableUnit(int playerID, string strUnit) {
        RandomMap.AddTriggerEffect("Forbid and Disable Unit");
        RandomMap.SetTriggerEffectParamInt("PlayerID", playerID);
        RandomMap.SetTriggerEffectParam("ProtoUnit", strUnit);
    }

    /// <summary>
    /// Adds the effect without setting any parameters; any that are wanted must be set by the
    /// caller afterwards, while this trigger is still current.
    /// </summary>
    public void TriggerEffect_ModifyUnit() {
        RandomMap.AddTriggerEffect("Modify Unit");
    }

    /// <summary>
    /// Uses "Absolute" as the relativity.
    /// </summary>
    public void TriggerEffect_ModifyProtounit(int playerID, string strUnit, ModifyProtoUnitFields field, float delta) {
        this.TriggerEffect_ModifyProtounit(playerID, strUnit, field, delta, "Absolute");
    }

    public void TriggerEffect_ModifyProtounit(int playerID, string strUnit, ModifyProtoUnitFields field, float delta, string strRelativity) {
        RandomMap.AddTriggerEffect("Modify ProtoUnit");
        RandomMap.SetTriggerEffectParamInt("PlayerID", playerID);
        RandomMap.SetTriggerEffectParam("ProtoUnit", strUnit);
        // The enum value is sent as its underlying integer.
        RandomMap.SetTriggerEffectParamInt("Field", (int)field);
        RandomMap.SetTriggerEffectParamFloat("Delta", delta);
        RandomMap.SetTriggerEffectParam("Relativity", strRelativity);
    }

    public void TriggerEffect_UnforbidAndEnableUnit(int playerID, string strUnit) {
        RandomMap.AddTriggerEffect("Unforbid and Enable Unit");
        RandomMap.SetTriggerEffectParamInt("PlayerID", playerID);
        RandomMap.SetTriggerEffectParam("ProtoUnit", strUnit);
    }

    public void TriggerEffect_SetPlayerDefeated(int playerID) {
        RandomMap.AddTriggerEffect("Set Player Defeated");
        RandomMap.SetTriggerEffectParamInt("Player", playerID);
    }

    public void TriggerEffect_PlayerDestroyAllUnits(int playerID) {
        RandomMap.AddTriggerEffect("Player Destroy All Units");
        RandomMap.SetTriggerEffectParamInt("Player", playerID);
    }

    public void TriggerEffect_PlayerDestroyAllBuildings(int playerID) {
        RandomMap.AddTriggerEffect("Player Destroy All Buildings");
        RandomMap.SetTriggerEffectParamInt("Player", playerID);
    }

    public void TriggerEffect_FlareMinimap(int playerID, float duration, string strPos, string strFlashBool) {
        RandomMap.AddTriggerEffect("Flare Minimap");
        RandomMap.SetTriggerEffectParamInt("PlayerID", playerID);
        RandomMap.SetTriggerEffectParamFloat("Duration", duration);
        RandomMap.SetTriggerEffectParam("Position", strPos);
        RandomMap.SetTriggerEffectParam("Flash", strFlashBool);
    }

    public void TriggerEffect_FlashUI(string strName, int flashLimit, float colorR, float colorG, float colorB) {
        RandomMap.AddTriggerEffect("Flash UI");
        RandomMap.SetTriggerEffectParam("Name", strName);
        RandomMap.SetTriggerEffectParamInt("FlashLimit", flashLimit);
        RandomMap.SetTriggerEffectParamFloat("ColorR", colorR);
        RandomMap.SetTriggerEffectParamFloat("ColorG", colorG);
        RandomMap.SetTriggerEffectParamFloat("ColorB", colorB);
    }

    public void TriggerEffect_CounterAddTimer(string strName, int startTime, int endTime, string strMsg, int eventID) {
        RandomMap.AddTriggerEffect("Counter:Add Timer");
        RandomMap.SetTriggerEffectParam("Name", strName);
        RandomMap.SetTriggerEffectParamInt("Start", startTime);
        RandomMap.SetTriggerEffectParamInt("Stop", endTime);
        RandomMap.SetTriggerEffectParam("Msg", strMsg);
        RandomMap.SetTriggerEffectParamInt("Event", eventID);
    }

    public void TriggerEffect_SetLighting(string setName, float fadeTime) {
        RandomMap.AddTriggerEffect("Set Lighting");
        RandomMap.SetTriggerEffectParam("SetName", setName);
        RandomMap.SetTriggerEffectParamFloat("FadeTime", fadeTime);
    }

    public void TriggerEffect_ArmyBuildBuilding(int armyPlayerID, int armyID, string strUnit, string strPos) {
        RandomMap.AddTriggerEffect("Army Build Building");
        RandomMap.SetTriggerEffectParamArmy("SrcArmy", armyPlayerID, armyID);
        RandomMap.SetTriggerEffectParam("ProtoUnit", strUnit);
        RandomMap.SetTriggerEffectParam("DstPoint", strPos);
    }

    public void TriggerEffect_ArmyFlash(int armyPlayerID, int armyID, float duration) {
        RandomMap.AddTriggerEffect("Army Flash");
        RandomMap.SetTriggerEffectParamArmy("SrcArmy", armyPlayerID, armyID);
        RandomMap.SetTriggerEffectParamFloat("Duration", duration);
    }

    public void TriggerEffect_ArmyConvert(int armyPlayerID, int armyID, int playerIDConvert) {
        RandomMap.AddTriggerEffect("Army Convert");
        RandomMap.SetTriggerEffectParamArmy("SrcArmy", armyPlayerID, armyID);
        RandomMap.SetTriggerEffectParamInt("PlayerID", playerIDConvert);
    }

    /// <summary>
    /// The helpers pass the text "true" for attack-move. This overload sets no EventID;
    /// UtilsAH_AddTrigger_MOVEMENT sets it later by switching back to the trigger that holds this
    /// effect.
    /// </summary>
    public void TriggerEffect_ArmyMove(int armyPlayerID, int armyID, string strDestPos, string strBoolAttackMove) {
        RandomMap.AddTriggerEffect("Army Move");
        RandomMap.SetTriggerEffectParamArmy("SrcArmy", armyPlayerID, armyID);
        RandomMap.SetTriggerEffectParam("DstPoint", strDestPos);
        RandomMap.SetTriggerEffectParam("AttackMove", strBoolAttackMove);
    }

    /// <summary>
    /// Same effect plus EventID. The non-patrol loop trigger in UtilsAH_AddTrigger_MOVEMENT passes
    /// the first move trigger's ID here.
    /// </summary>
    public void TriggerEffect_ArmyMove(int armyPlayerID, int armyID, string strDestPos, string strBoolAttackMove, int eventID) {
        RandomMap.AddTriggerEffect("Army Move");
        RandomMap.SetTriggerEffectParamArmy("SrcArmy", armyPlayerID, armyID);
        RandomMap.SetTriggerEffectParam("DstPoint", strDestPos);
        RandomMap.SetTriggerEffectParam("AttackMove", strBoolAttackMove);
        RandomMap.SetTriggerEffectParamInt("EventID", eventID);
    }

    /// <summary>
    /// Deploys with heading 0.
    /// </summary>
    public void TriggerEffect_ArmyDeploy(int armyPlayerID, int armyID, string strUnit, string strPos, int count, string strBoolClear) {
        this.TriggerEffect_ArmyDeploy(armyPlayerID, armyID, strUnit, strPos, count, 0, strBoolClear);
    }

    /// <summary>
    /// The list-based deploy helpers pass "false" for Clear; the single-set ones pass "true".
    /// </summary>
    public void TriggerEffect_ArmyDeploy(int armyPlayerID, int armyID, string strUnit, string strPos, int count, int heading, string strBoolClear) {
        RandomMap.AddTriggerEffect("Army Deploy");
        RandomMap.SetTriggerEffectParamArmy("SrcArmy", armyPlayerID, armyID);
        RandomMap.SetTriggerEffectParam("ProtoName", strUnit);
        RandomMap.SetTriggerEffectParam("Location", strPos);
        RandomMap.SetTriggerEffectParamInt("Count", count);
        RandomMap.SetTriggerEffectParamInt("Heading", heading);
        RandomMap.SetTriggerEffectParam("Clear", strBoolClear);
    }

    public void TriggerEffect_ArmySetStance(int armyPlayerID, int armyID, string stanceStr) {
        RandomMap.AddTriggerEffect("Army Set Stance");
        RandomMap.SetTriggerEffectParamArmy("SrcArmy", armyPlayerID, armyID);
        RandomMap.SetTriggerEffectParam("Stance", stanceStr);
    }

    public void TriggerEffect_Diplomacy(int player1ID, string strStatus, int player2ID) {
        RandomMap.AddTriggerEffect("Diplomacy");
        RandomMap.SetTriggerEffectParamInt("Player1", player1ID);
        RandomMap.SetTriggerEffectParam("Status", strStatus);
        RandomMap.SetTriggerEffectParamInt("Player2", player2ID);
    }

    public void TriggerEffect_DiplomacyOneWay(int player1ID, string strStatus, int player2ID) {
        RandomMap.AddTriggerEffect("Diplomacy One Way");
        RandomMap.SetTriggerEffectParamInt("Player1", player1ID);
        RandomMap.SetTriggerEffectParam("Status", strStatus);
        RandomMap.SetTriggerEffectParamInt("Player2", player2ID);
    }

    public void TriggerEffect_GrantResources(int playerID, string strResource, int amount) {
        RandomMap.AddTriggerEffect("Grant Resources");
        RandomMap.SetTriggerEffectParamInt("PlayerID", playerID);
        RandomMap.SetTriggerEffectParam("ResName", strResource);
        RandomMap.SetTriggerEffectParamInt("Amount", amount);
    }

    public void TriggerEffect_RevealerCreate(int playerID, string strRevealerName, string strPos, float distLOS, string strBoolBlackmapOnly) {
        RandomMap.AddTriggerEffect("Revealer : Create");
        RandomMap.SetTriggerEffectParamInt("PlayerID", playerID);
        RandomMap.SetTriggerEffectParam("RevealerName", strRevealerName);
        RandomMap.SetTriggerEffectParam("RevealerLoc", strPos);
        RandomMap.SetTriggerEffectParamFloat("RevealerLOS", distLOS);
        RandomMap.SetTriggerEffectParam("BlackmapOnly", strBoolBlackmapOnly);
    }

    public void TriggerEffect_RevealerSetActiveState(string strRevealerName, string strBool) {
        RandomMap.AddTriggerEffect("Revealer : Set Active State");
        RandomMap.SetTriggerEffectParam("RevealerName", strRevealerName);
        RandomMap.SetTriggerEffectParam("ActiveState", strBool);
    }

    public void TriggerEffect_AIFunc(int playerID, string strFuncName, int parameter) {
        RandomMap.AddTriggerEffect("AI Func");
        RandomMap.SetTriggerEffectParamInt("PlayerID", playerID);
        RandomMap.SetTriggerEffectParam("FnName", strFuncName);
        RandomMap.SetTriggerEffectParamInt("Parameter", parameter);
    }

    public void TriggerEffect_UnitCreateMulti(int playerID, string strUnit, string strPos, int count, int heading) {
        RandomMap.AddTriggerEffect("Unit Create Multi");
        RandomMap.SetTriggerEffectParamInt("PlayerID", playerID);
        RandomMap.SetTriggerEffectParam("ProtoName", strUnit);
        RandomMap.SetTriggerEffectParam("Location", strPos);
        RandomMap.SetTriggerEffectParamInt("Count", count);
        RandomMap.SetTriggerEffectParamInt("Heading", heading);
    }

    public void TriggerEffect_UnitCreate(int playerID, string strUnit, string strPos) {
        RandomMap.AddTriggerEffect("Unit Create");
        RandomMap.SetTriggerEffectParamInt("PlayerID", playerID);
        RandomMap.SetTriggerEffectParam("ProtoName", strUnit);
        RandomMap.SetTriggerEffectParam("Location", strPos);
    }

    public void TriggerEffect_SetTechStatus(int playerID, int techID, int statusToSet) {
        RandomMap.AddTriggerEffect("Set Tech Status");
        RandomMap.SetTriggerEffectParamInt("PlayerID", playerID);
        RandomMap.SetTriggerEffectParamInt("TechID", techID);
        RandomMap.SetTriggerEffectParamInt("Status", statusToSet);
    }

    /// <summary>
    /// The parameter is named EventID, but the helpers pass IDs returned by CreateTrigger. They
    /// fire the triggers they created inactive through this effect.
    /// </summary>
    public void TriggerEffect_FireEvent(int triggerID) {
        RandomMap.AddTriggerEffect("Fire Event");
        RandomMap.SetTriggerEffectParamInt("EventID", triggerID);
    }

    public void TriggerEffect_RenderFogBlackMap(string boolShowFog, string boolShowBlackMap) {
        RandomMap.AddTriggerEffect("Render Fog/Black Map");
        RandomMap.SetTriggerEffectParam("Fog", boolShowFog);
        RandomMap.SetTriggerEffectParam("Black", boolShowBlackMap);
    }

    public void TriggerEffect_PlaySoundSet(string strSetName) {
        RandomMap.AddTriggerEffect("Play SoundSet");
        RandomMap.SetTriggerEffectParam("SetName", strSetName);
    }

    /// <summary>
    /// The source is given as a unit ID through the unit-typed parameter setter, not as a location
    /// string.
    /// </summary>
    public void TriggerEffect_AttachEffect(int unitID, string filename) {
        RandomMap.AddTriggerEffect("Attach Effect");
        RandomMap.SetTriggerEffectParamUnit("SrcObject", unitID);
        RandomMap.SetTriggerEffectParam("Filename", filename);
    }

    #endregion

    #region =========================================== TRIGGER API : CONDITIONS ===========================================

    /// <summary>
    /// Conditions follow the same pattern as effects. Each is appended to the current trigger, and
    /// its parameters are filled in by name right after.
    /// </summary>
    public void TriggerCondition_Timer(float seconds) {
        RandomMap.AddTriggerCondition("Timer");
        RandomMap.SetTriggerConditionParamFloat("Seconds", seconds);
    }

    public void TriggerCondition_ArmyOwned(int armyPlayerID, int armyID, int playerID) {
        RandomMap.AddTriggerCondition("Army Owned");
        RandomMap.SetTriggerConditionParamArmy("SrcArmy", armyPlayerID, armyID);
        RandomMap.SetTriggerConditionParamInt("PlayerID", playerID);
    }

    public void TriggerCondition_ArmyIsDead(int armyPlayerID, int armyID) {
        RandomMap.AddTriggerCondition("Army Is Dead");
        RandomMap.SetTriggerConditionParamArmy("SrcArmy", armyPlayerID, armyID);
    }

    /// <summary>
    /// UtilsAH_AddTrigger_DROPOFF uses "&lt;" with 5.0 to wait for the transport army to reach the
    /// drop point.
    /// </summary>
    public void TriggerCondition_ArmyDistanceToPoint(int armyPlayerID, int armyID, string strPos, string strOp, float dist) {
        RandomMap.AddTriggerCondition("Army Distance to Point");
        RandomMap.SetTriggerConditionParamArmy("SrcArmy", armyPlayerID, armyID);
        RandomMap.SetTriggerConditionParam("DstPoint", strPos);
        RandomMap.SetTriggerConditionParam("Op", strOp);
        RandomMap.SetTriggerConditionParamFloat("Dist", dist);
    }

    /// <summary>
    /// The helpers compare ATTACK_COMPLETE with "==" 0 and ATTACK_TROOPS_TOTAL with "&gt;=" the
    /// maximum troop count.
    /// </summary>
    public void TriggerCondition_QuestVarCheck(string strQuestVar, string strOp, int val) {
        RandomMap.AddTriggerCondition("Quest Var Check");
        RandomMap.SetTriggerConditionParam("QVName", strQuestVar);
        RandomMap.SetTriggerConditionParam("Op", strOp);
        RandomMap.SetTriggerConditionParamInt("Value", val);
    }

    public void TriggerCondition_PlayerPopulation(int playerID, string strOp, int val) {
        RandomMap.AddTriggerCondition("Player Population");
        RandomMap.SetTriggerConditionParamInt("PlayerID", playerID);
        RandomMap.SetTriggerConditionParam("Op", strOp);
        RandomMap.SetTriggerConditionParamInt("Value", val);
    }

    /// <summary>
    /// UtilsAH_AddTrigger_DEPLOY2 uses "&lt;=" with a set's MaintainCount.
    /// </summary>
    public void TriggerCondition_PlayerUnitCount(int playerID, string strUnit, string strOp, int val) {
        RandomMap.AddTriggerCondition("Player Unit Count");
        RandomMap.SetTriggerConditionParamInt("PlayerID", playerID);
        RandomMap.SetTriggerConditionParam("ProtoUnit", strUnit);
        RandomMap.SetTriggerConditionParam("Op", strOp);
        RandomMap.SetTriggerConditionParamInt("Value", val);
    }

    public void TriggerCondition_PlayerLevel(int playerID, string strOp, int val) {
        RandomMap.AddTriggerCondition("Player Level");
        RandomMap.SetTriggerConditionParamInt("PlayerID", playerID);
        RandomMap.SetTriggerConditionParam("Op", strOp);
        RandomMap.SetTriggerConditionParamInt("Value", val);
    }

    #endregion

    /// <summary>
    /// Creates the trigger and makes it the current one, so the conditions and effects added next
    /// land on it; returns its ID.
    /// </summary>
    public int CreateTrigger(string strName, bool bActive) {
        int id = RandomMap.AddTrigger(strName);
        // Acts on the trigger just added, because AddTrigger made it current. The helpers pass
        // false for triggers that should only run when another trigger fires them.
        RandomMap.SetTriggerActive(bActive);
        return id;
    }

    private void UtilsAH_InitAttackManagement() {
        // The flag ensures the reset trigger is created only once, however many waves are set up.
        // That trigger sets ATTACK_COMPLETE to 0 at once, so the deploy conditions checking
        // ATTACK_COMPLETE == 0 can pass.
        if (!m_AttackManagementSet) {
            m_AttackManagementSet = true;
            UtilsAH_AddTrigger_ATTACK_COMPLETE(0.0f, false);
        }
    }

    /// <summary>
    /// For example, a delay of 120 adds a trigger that sets ATTACK_COMPLETE to 1 after a 120-second
    /// timer. After that, no deploy, drop-off or return-move trigger passes its ATTACK_COMPLETE ==
    /// 0 check. A delay of 0 or less sets it immediately.
    /// </summary>
    public void UtilsAH_SetAttackComplete(float nDelay) {
        UtilsAH_AddTrigger_ATTACK_COMPLETE(nDelay, true);
    }

    private int UtilsAH_AddTrigger_ATTACK_COMPLETE(float nDelay, bool bAttackComplete) {
        // The counter makes each name unique: the first call makes UtilsAH_ATTACK_COMPLETE_0, the
        // next makes _1.
        int id = CreateTrigger("UtilsAH_ATTACK_COMPLETE_" + m_CurrentForceCompleteIndex, true);
        int val = 0;
        if (bAttackComplete) {
            val = 1;
        }
        // Without a positive delay no condition is added, and the trigger is flagged to run
        // immediately instead.
        if (nDelay > 0.0f) {
            TriggerCondition_Timer(nDelay);
        } else {
            RandomMap.SetTriggerRunImmediately(true);
        }
        TriggerEffect_QuestVarSet("ATTACK_COMPLETE", val);
        m_CurrentForceCompleteIndex += 1;
        return id;
    }

    private void UtilsAH_AddTrigger_DELAY(float nDelay, int triggerToDeployTroops, int TrackingIndex) {
        // With nDelay of 0 or less nothing is added, and the deploy trigger, which was created
        // active, can run as soon as its own conditions hold.
        if (nDelay > 0.0f) {
            CreateTrigger("UtilsAH_A" + TrackingIndex + "_DELAY", true);
            TriggerCondition_Timer(nDelay);
            TriggerEffect_FireEvent(triggerToDeployTroops);
            // The deploy trigger is switched off so that it waits for this timer to fire it. The
            // switch is needed because SetTriggerActive acts on the current trigger, and it also
            // leaves the deploy trigger current.
            RandomMap.SwitchToTrigger(triggerToDeployTroops);
            RandomMap.SetTriggerActive(false);
        }
    }

    private void UtilsAH_AddTrigger_LOOP(float nLoopInterval, int triggerToDeployTroops, int TrackingIndex, int nArmyID, int nPlayer, bool bLoopArmyCheck) {
        // The loop trigger starts inactive. It runs only after the deploy trigger fires it, waits
        // nLoopInterval seconds and then fires the deploy trigger again.
        int loopTrigger = CreateTrigger("UtilsAH_A" + TrackingIndex + "_LOOP", false);
        TriggerCondition_Timer(nLoopInterval);
        TriggerEffect_FireEvent(triggerToDeployTroops);
        // With bLoopArmyCheck the loop also needs the army to be dead, so a new wave deploys only
        // after the previous one is gone.
        if (bLoopArmyCheck) {
            TriggerCondition_ArmyIsDead(nPlayer, nArmyID);
        }
        // The deploy trigger fires the loop trigger, which closes the cycle deploy, loop timer,
        // deploy. This leaves the deploy trigger current, which is what lets UtilsCT callers add
        // conditions to the trigger they are returned.
        RandomMap.SwitchToTrigger(triggerToDeployTroops);
        TriggerEffect_FireEvent(loopTrigger);
    }

    /// <summary>
    /// Builds one inactive move trigger per target and links them in a chain. For targets A, B and
    /// C: the deploy trigger fires MOVE_0 (to A), MOVE_0's EventID names MOVE_1, and MOVE_1's names
    /// MOVE_2. Each move also requires the army to still be owned by nPlayer. When this returns,
    /// the last move trigger is current.
    /// </summary>
    private int UtilsAH_AddTrigger_MOVEMENT(int nArmyID, int nPlayer, List<string> TargetLocList, bool bPatrol, int triggerToDeployTroops, int TrackingIndex, string strSpawnLoc, bool bDropOff){
        int count = TargetLocList.Count;
        RandomMap.RandInt(0, count - 1);
        // These IDs stay -1 until the first pass of the loop, and also when TargetLocList is
        // empty.
        int startTrigger = -1;
        int lastChainTrigger = -1;
        int resultTrigger = -1;
        for (int i = 0; i < count; i++) {
            string strDestPos = TargetLocList[i];
            int moveTrigger = CreateTrigger("UtilsAH_A" + TrackingIndex + "_MOVE_" + i, false);
            TriggerEffect_ArmyMove(nPlayer, nArmyID, strDestPos, "true");
            TriggerCondition_ArmyOwned(nPlayer, nArmyID, nPlayer);
            // The first move is fired from the deploy trigger. Each later one is linked from the
            // previous move by switching to it and setting EventID, so the Set call lands on that
            // trigger's Army Move effect.
            if (i == 0) {
                RandomMap.SwitchToTrigger(triggerToDeployTroops);
                TriggerEffect_FireEvent(moveTrigger);
                startTrigger = moveTrigger;
            } else {
                RandomMap.SwitchToTrigger(lastChainTrigger);
                RandomMap.SetTriggerEffectParamInt("EventID", moveTrigger);
            }
            lastChainTrigger = moveTrigger;
        }
        // With bPatrol the last move links back to the first. With a single target, MOVE_0's
        // EventID names MOVE_0 itself.
        if (bPatrol) {
            RandomMap.SwitchToTrigger(lastChainTrigger);
            RandomMap.SetTriggerEffectParamInt("EventID", startTrigger);
            resultTrigger = lastChainTrigger;
        }else {
            // Without patrol, a MOVE_LOOP trigger moves the army back to the spawn point, with the
            // first move's ID as its EventID. It runs after its timer, while ATTACK_COMPLETE is 0
            // and the army is still owned. The last move trigger links to it.
            int loopTrigger = CreateTrigger("UtilsAH_A" + TrackingIndex + "_MOVE_LOOP", false);
            float currentDestTimer = 19f;
            // A drop-off wave gets a 2-second timer, priority 4 and immediate running, and this
            // loop trigger is returned. Otherwise the timer is 19 seconds and the last move
            // trigger is returned.
            if (bDropOff) {
                currentDestTimer = 2f;
                RandomMap.SetTriggerPriority(4);
                RandomMap.SetTriggerRunImmediately(true);
                resultTrigger = loopTrigger;
            } else {
                resultTrigger = lastChainTrigger;
            }
            TriggerCondition_Timer(currentDestTimer);
            TriggerCondition_QuestVarCheck("ATTACK_COMPLETE", "==", 0);
            TriggerCondition_ArmyOwned(nPlayer, nArmyID, nPlayer);
            TriggerEffect_ArmyMove(nPlayer, nArmyID, strSpawnLoc, "true", startTrigger);
            RandomMap.SwitchToTrigger(lastChainTrigger);
            RandomMap.SetTriggerEffectParamInt("EventID", loopTrigger);
        }
        return resultTrigger;
    }

    /// <summary>
    /// Sets with a UnitCount of 0 or less add nothing. For example, sets A: 6, B: 0, C: 4 give two
    /// Army Deploy effects and raise ATTACK_TROOPS_TOTAL by 10.
    /// </summary>
    private int UtilsAH_AddTrigger_DEPLOY(int nArmyID, int nPlayer, List<UnitDataSet> UnitData, string strSpawnLoc, int TrackingIndex) {
        int id = CreateTrigger("UtilsAH_A" + TrackingIndex + "_DEPLOY", true);
        foreach (UnitDataSet set in UnitData) {
            if (set.UnitCount > 0) {
                TriggerEffect_ArmyDeploy(nPlayer, nArmyID, set.UnitType, strSpawnLoc, set.UnitCount, "false");
                TriggerEffect_QuestVarModify("ATTACK_TROOPS_TOTAL", "+", set.UnitCount);
            }
        }
        // Deploys only while the player's population is below m_MaxPopAllowed and ATTACK_COMPLETE
        // is still 0.
        TriggerCondition_PlayerPopulation(nPlayer, "<", m_MaxPopAllowed);
        TriggerCondition_QuestVarCheck("ATTACK_COMPLETE", "==", 0);
        return id;
    }

    /// <summary>
    /// The single-set form deploys with Clear "true" and does not check the count before adding it.
    /// </summary>
    private int UtilsAH_AddTrigger_DEPLOY(int nArmyID, int nPlayer, UnitDataSet UnitData, string strSpawnLoc, int TrackingIndex) {
        int id = CreateTrigger("UtilsAH_A" + TrackingIndex + "_DEPLOY", true);
        TriggerEffect_ArmyDeploy(nPlayer, nArmyID, UnitData.UnitType, strSpawnLoc, UnitData.UnitCount, "true");
        TriggerEffect_QuestVarModify("ATTACK_TROOPS_TOTAL", "+", UnitData.UnitCount);
        TriggerCondition_PlayerPopulation(nPlayer, "<", m_MaxPopAllowed);
        TriggerCondition_QuestVarCheck("ATTACK_COMPLETE", "==", 0);
        return id;
    }

    /// <summary>
    /// Like the list form of UtilsAH_AddTrigger_DEPLOY, but each set with a positive MaintainCount
    /// adds a cap. For example, MaintainCount 5 means the trigger also needs the player to have at
    /// most 5 units of that type. Each such set adds its own condition.
    /// </summary>
    private int UtilsAH_AddTrigger_DEPLOY2(int nArmyID, int nPlayer, List<UnitDataSet> UnitData, string strSpawnLoc, int TrackingIndex) {
        int id = CreateTrigger("UtilsAH_A" + TrackingIndex + "_DEPLOY", true);
        foreach (UnitDataSet set in UnitData) {
            if (set.UnitCount > 0) {
                TriggerEffect_ArmyDeploy(nPlayer, nArmyID, set.UnitType, strSpawnLoc, set.UnitCount, "false");
                TriggerEffect_QuestVarModify("ATTACK_TROOPS_TOTAL", "+", set.UnitCount);
                if (set.MaintainCount > 0) {
                    TriggerCondition_PlayerUnitCount(nPlayer, set.UnitType, "<=", set.MaintainCount);
                }
            }
        }
        TriggerCondition_PlayerPopulation(nPlayer, "<", m_MaxPopAllowed);
        TriggerCondition_QuestVarCheck("ATTACK_COMPLETE", "==", 0);
        return id;
    }

    /// <summary>
    /// Single-set form: Clear is "true", and the unit-count cap is added only for a positive
    /// MaintainCount.
    /// </summary>
    private int UtilsAH_AddTrigger_DEPLOY2(int nArmyID, int nPlayer, UnitDataSet UnitData, string strSpawnLoc, int TrackingIndex) {
        int id = CreateTrigger("UtilsAH_A" + TrackingIndex + "_DEPLOY", true);
        TriggerEffect_ArmyDeploy(nPlayer, nArmyID, UnitData.UnitType, strSpawnLoc, UnitData.UnitCount, "true");
        TriggerEffect_QuestVarModify("ATTACK_TROOPS_TOTAL", "+", UnitData.UnitCount);
        if (UnitData.MaintainCount > 0) {
            TriggerCondition_PlayerUnitCount(nPlayer, UnitData.UnitType, "<=", UnitData.MaintainCount);
        }
        TriggerCondition_PlayerPopulation(nPlayer, "<", m_MaxPopAllowed);
        TriggerCondition_QuestVarCheck("ATTACK_COMPLETE", "==", 0);
        return id;
    }

    private void UtilsAH_AddTrigger_DROPOFF(int nTransportArmyID, int nDropArmyID, int nPlayer, List<UnitDataSet> UnitData, string strDropLoc, string strAttackLoc, int triggerToDeployTroops, int TrackingIndex) {
        // The attack trigger is made first so that its ID exists for the drop-off trigger's Fire
        // Event. It sends the dropped army to strAttackLoc.
        int attackTrigger = CreateTrigger("UtilsAH_A" + TrackingIndex + "_DROPOFF_ATTACK", false);
        TriggerEffect_ArmyMove(nPlayer, nDropArmyID, strAttackLoc, "true");
        // The drop-off trigger deploys the units at strDropLoc, adds their counts to
        // ATTACK_TROOPS_TOTAL, then fires the attack trigger. It is fired from the deploy trigger.
        int dropOffTrigger = CreateTrigger("UtilsAH_A" + TrackingIndex + "_DROPOFF", false);
        foreach (UnitDataSet set in UnitData) {
            if (set.UnitCount > 0) {
                TriggerEffect_ArmyDeploy(nPlayer, nDropArmyID, set.UnitType, strDropLoc, set.UnitCount, "false");
                TriggerEffect_QuestVarModify("ATTACK_TROOPS_TOTAL", "+", set.UnitCount);
            }
        }
        TriggerCondition_PlayerPopulation(nPlayer, "<", m_MaxPopAllowed);
        TriggerCondition_QuestVarCheck("ATTACK_COMPLETE", "==", 0);
        // A transport army ID of 0 or less adds no distance check. Otherwise the drop waits until
        // the transport army is within 5 of the drop point.
        if (nTransportArmyID > 0) {
            TriggerCondition_ArmyDistanceToPoint(nPlayer, nTransportArmyID, strDropLoc, "<", 5.0f);
        }
        TriggerEffect_FireEvent(attackTrigger);
        // Leaves the deploy trigger current.
        RandomMap.SwitchToTrigger(triggerToDeployTroops);
        TriggerEffect_FireEvent(dropOffTrigger);
    }

    public string UtilsAH_ConvertAreaToTriggerString(string strAreaName) {
        // No edge distance, with the default marker type.
        return this.UtilsAH_ConvertAreaToTriggerString(strAreaName, 0.0f, "Qst_SpawnPoint2");
    }

    public string UtilsAH_ConvertAreaToTriggerString(string strAreaName, float nMinEdgeConstraint) {
        return this.UtilsAH_ConvertAreaToTriggerString(strAreaName, nMinEdgeConstraint, "Qst_SpawnPoint2");
    }

    /// <summary>
    /// Places a marker object in the area and turns its position into a trigger location string. If
    /// the area is not found, this returns "0,0,0" and leaves m_CurrentObjectIndex unchanged.
    /// </summary>
    private string UtilsAH_ConvertAreaToTriggerString(string strAreaName, float nMinEdgeConstraint, string strMarkerType) {
        string triggerLocationString = "0,0,0";
        Area area = RandomMap.FindArea(strAreaName);
        if (area != null) {
            // The index makes each call's object and constraint names unique.
            ObjectDef unit = new ObjectDef("MARKER_" + m_CurrentObjectIndex);
            unit.AddItem(strMarkerType, 1, 0.0f);
            // A positive nMinEdgeConstraint keeps the marker at least that far from the area's
            // edge; 0 lets it land anywhere in the area.
            if (nMinEdgeConstraint > 0.0f) {
                Constraint constraint = new EdgeDistanceConstraint("tempConstraint_" + m_CurrentObjectIndex, area, nMinEdgeConstraint);
                unit.AddConstraint(constraint);
            }
            // One marker is placed for player 0; GetUnitPlacedOfPlayer(0) then fetches it to read
            // its position.
            unit.PlaceInArea(0, area, 1);
            int unitPlacedOfPlayer = unit.GetUnitPlacedOfPlayer(0);
            float nX = 0.0f;
            float nZ = 0.0f;
            RandomMap.GetUnitPosition(unitPlacedOfPlayer, out nX, out nZ);
            m_CurrentObjectIndex += 1;
            triggerLocationString = RandomMap.GetTriggerLocationString(nX, nZ);
        }
        return triggerLocationString;
    }

    /// <summary>
    /// Same marker placement, without an edge constraint, returning X and Z as a vector. A missing
    /// area is logged and gives (-1, -1).
    /// </summary>
    private Vector<float> UtilsAH_GetAreaLocationVector(string strAreaName) {
        Area area = RandomMap.FindArea(strAreaName);
        if (area != null) {
            ObjectDef unit = new ObjectDef("MARKER_" + m_CurrentObjectIndex);
            unit.AddItem("Qst_SpawnPoint2", 1, 0.0f);
            unit.PlaceInArea(0, area, 1);
            m_CurrentObjectIndex++;
            int unitPlacedOfPlayer = unit.GetUnitPlacedOfPlayer(0);
            float nX = -1.0f;
            float nZ = -1.0f;
            RandomMap.GetUnitPosition(unitPlacedOfPlayer, out nX, out nZ);
            return new Vector<float>(nX, nZ);
        }
        RandomMap.Info("UtilsAH_GetAreaLocationVector: Failed to find area " + strAreaName);
        return new Vector<float>(-1.0f, -1.0f);
    }

    /// <summary>
    /// A null or empty grouping name places nothing. The name is built as prefix, index and
    /// "_GROUPING_": for example, "CAMP_" with index 2 gives "CAMP_2_GROUPING_".
    /// </summary>
    public void UtilsAH_AddGrouping(int playerID, string strCampGrouping, float LocX, float LocZ, string strPrefix, int nCampIndex, bool bRotate) {
        if (!string.IsNullOrEmpty(strCampGrouping)) {
            Grouping grouping = new Grouping(strPrefix + nCampIndex + "_GROUPING_", strCampGrouping);
            grouping.SetGroupingPlaceOffMapOK(true);
            // Setting both minimum and maximum distance to 0 pins the grouping to the given spot.
            // LocX and LocZ are in meters and are converted to map fractions below.
            grouping.SetMinDistance(0.0f);
            grouping.SetMaxDistance(0.0f);
            // With bRotate the grouping faces the map centre, and so do its units' orientations.
            if (bRotate) {
                grouping.SetRotationType(GroupingRotationType._toCenter);
                grouping.SetRotateUnitOrientations(true);
            }
            grouping.PlaceAtLoc(playerID, RandomMap.XMetersToFraction(LocX), RandomMap.ZMetersToFraction(LocZ));
        }
    }

    public void UtilsAH_SetMaxDeployedTroopCount(int nMaxCount) {
        // Only the first call adds the trigger, so its nMaxCount applies and later calls are
        // ignored. For example, with 40 and waves of 15, the totals run 15, 30, 45: the third
        // deploy sets ATTACK_COMPLETE to 1, which stops any further deploys.
        if (!m_MaxTroopCountSet) {
            m_MaxTroopCountSet = true;
            CreateTrigger("ATTACK_TROOPS_TOTAL", true);
            TriggerCondition_QuestVarCheck("ATTACK_TROOPS_TOTAL", ">=", nMaxCount);
            TriggerEffect_QuestVarSet("ATTACK_COMPLETE", 1);
        }
    }

    /// <summary>
    /// Passes a maintain count of 0, so no unit-count condition is added.
    /// </summary>
    public int UtilsCT_spawnAndReliablyMove(int nPlayer, string strName, Dictionary<string, int> units, float nDelay, int nLoopInterval, Vector<float> spawnPos, Vector<float> targetPos, bool bLoopArmyCheck, string strStance) {
        return this.UtilsCT_spawnAndReliablyMove(nPlayer, strName, units, nDelay, nLoopInterval, spawnPos, targetPos, bLoopArmyCheck, strStance, 0);
    }

    /// <summary>
    /// A wave of nPlayer's army strName: deployed at spawnPos after nDelay, moved to targetPos by
    /// a move that restarts itself, and deployed again nLoopInterval seconds after each deploy
    /// (with bLoopArmyCheck, only once the army is dead). Returns the deploy trigger, so a
    /// condition the caller adds to it gates this wave alone.
    /// </summary>
    public int UtilsCT_spawnAndReliablyMove(int nPlayer, string strName, Dictionary<string, int> units, float nDelay, int nLoopInterval, Vector<float> spawnPos, Vector<float> targetPos, bool bLoopArmyCheck, string strStance, int nMaintainCount) {
        // Resets ATTACK_COMPLETE once; the tracking index then names every trigger of this wave as
        // UtilsAH_A<index>_....
        UtilsAH_InitAttackManagement();
        int trackingIndex = m_CurrentCTTriggerIndex;
        m_CurrentCTTriggerIndex += 1;
        int armyID = RandomMap.CreateArmy(nPlayer, strName);
        string strSpawnLoc = RandomMap.GetTriggerLocationString(spawnPos.X, spawnPos.Z);
        string strTargetLoc = RandomMap.GetTriggerLocationString(targetPos.X, targetPos.Z);
        List<UnitDataSet> unitData = new List<UnitDataSet>();
        foreach (KeyValuePair<string, int> unit in units) {
            // Every unit type in the wave gets the same nMaintainCount.
            unitData.Add(new UnitDataSet { UnitType = unit.Key, UnitCount = unit.Value, MaintainCount = nMaintainCount });
        }
        int deployTrigger = UtilsAH_AddTrigger_DEPLOY2(armyID, nPlayer, unitData, strSpawnLoc, trackingIndex);
        // The stance effect is added while the deploy trigger is current, so it runs with each
        // deploy. It must come before the movement helper, which leaves a move trigger current.
        TriggerEffect_ArmySetStance(nPlayer, armyID, strStance);
        UtilsAH_AddTrigger_DELAY(nDelay, deployTrigger, trackingIndex);
        // One target with patrol on and no drop-off: a single move trigger whose EventID names
        // itself.
        UtilsAH_AddTrigger_MOVEMENT(armyID, nPlayer, new List<string> { strTargetLoc }, true, deployTrigger, trackingIndex, strSpawnLoc, false);
        UtilsAH_AddTrigger_LOOP(nLoopInterval, deployTrigger, trackingIndex, armyID, nPlayer, bLoopArmyCheck);
        return deployTrigger;
    }

    /// <summary>
    /// The player's civ prefix, "_" and the suffix: "Bldg_Market" gives "Gr_Bldg_Market" for a
    /// Greek player.
    /// </summary>
    public string UtilsCH_GetPlayerCivUnitBySuffix(int playerID, string strSuffix) {
        // m_CivUnitPrefix is indexed by the civ number that GetPlayerCiv returns.
        return m_CivUnitPrefix[RandomMap.GetPlayerCiv(playerID)] + "_" + strSuffix;
    }

    public string UtilsCH_GetTownCenter(int playerID) {
        return UtilsCH_GetPlayerCivUnitBySuffix(playerID, "Bldg_TownCenter");
    }

    public string UtilsCH_GetGuardtower(int playerID) {
        return UtilsCH_GetPlayerCivUnitBySuffix(playerID, "Bldg_GuardTower");
    }

    public string UtilsCH_GetWatchtower(int playerID) {
        return UtilsCH_GetPlayerCivUnitBySuffix(playerID, "Bldg_LookoutTower");
    }

    public string UtilsCH_GetHouse(int playerID) {
        return UtilsCH_GetPlayerCivUnitBySuffix(playerID, "Bldg_House");
    }

    public string UtilsCH_GetVillager(int playerID) {
        return UtilsCH_GetPlayerCivUnitBySuffix(playerID, "Civ_Villager");
    }

    /// <summary>
    /// Replaces strUnit ("Ce_Bldg_Market") by the same unit of the player's civ.
    /// </summary>
    public void UtilsCH_ReplaceUnitToMatchPlayerCiv(string strUnit, int playerID) {
        // Keeps the text after the first '_', so "Ce_Bldg_Market" gives the suffix "Bldg_Market".
        // A name with no '_' gives IndexOf -1, plus 1 is 0, so the whole name is kept as the
        // suffix.
        RandomMap.AddObjectReplacement(strUnit, UtilsCH_GetPlayerCivUnitBySuffix(playerID, strUnit.Substring(strUnit.IndexOf('_') + 1)));
    }

    /// <summary>
    /// The tech that advances the player's civ to age 2, 3 or 4.
    /// </summary>
    public int UtilsCH_GetAgeTechID(int playerID, int age) {
        // Age 2 reads column 0, age 3 column 1 and age 4 column 2. Any other age falls outside the
        // array and throws IndexOutOfRangeException.
        return m_TechData_Age[RandomMap.GetPlayerCiv(playerID), age - 2];
    }

    public string UtilsCH_GetCivUnitByClassAndRole(int playerID, UnitClassType unitClass, UnitRoleType unitRole) {
        // The enum names are joined as text: Infantry and AntiCavalry give the suffix
        // "Infantry_AntiCavalry".
        return UtilsCH_GetPlayerCivUnitBySuffix(playerID, unitClass + "_" + unitRole);
    }

    /// <summary>
    /// Gives playerID the techs the game starts the player off with, as soon as the game runs.
    /// </summary>
    private void UtilsGT_PreInit() {
        CreateTrigger("UtilsGT_PreInit", true);
        RandomMap.SetTriggerRunImmediately(true);
        foreach (int techID in m_TechData_Start) {
            TriggerEffect_SetTechStatus(playerID, techID, m_TechStatusActive);
        }
    }

    /// <summary>
    /// One trigger a guild tier: once playerID reaches the tier's level, the tier is set in
    /// _gtPlayerTier.
    /// </summary>
    private void UtilsGT_Init() {
        // The tier count uses integer division. With a maximum level of 30 and 5 levels a tier,
        // this makes tiers 1 to 6, and tier 3 needs level 15. A maximum of 32 still gives 6 tiers.
        for (int tier = 1; tier <= _gtMaxPlayerLevel / _gtLevelsPerTier; tier++) {
            // _gtCurrentTrackingIndex keeps the trigger names unique.
            CreateTrigger("UtilsGT_" + _gtCurrentTrackingIndex, true);
            _gtCurrentTrackingIndex += 1;
            TriggerCondition_PlayerLevel(playerID, ">=", tier * _gtLevelsPerTier);
            TriggerEffect_QuestVarSet(_gtPlayerTier, tier);
        }
    }

    /// <summary>
    /// With bPopulate, fills terrainList first. Then puts a random terrain of the region (null:
    /// any region) in use.
    /// </summary>
    public void GetRandomTerrain(bool bPopulate, TerrainPickerRegionType? region) {
        if (bPopulate) {
            // Indexer assignment replaces an existing "Greek Inland" entry rather than throwing,
            // as Add would on a duplicate key.
            terrainList["Greek Inland"] = new TerrainData { BaseMix = "greek_inland_grass", ForestMix = "greek_inland_forest", Region = TerrainPickerRegionType.Greek };
        }
        List<string> names = new List<string>();
        foreach (KeyValuePair<string, TerrainData> terrain in terrainList) {
            // A null region matches every entry.
            if (region == null || terrain.Value.Region == region) {
                names.Add(terrain.Key);
            }
        }
        // If no entry matches, names is empty and indexing it throws ArgumentOutOfRangeException.
        this.GetTerrain(names[RandomMap.RandInt(0, names.Count - 1)]);
    }

    /// <summary>
    /// Only the two mixes are set. A name missing from terrainList throws KeyNotFoundException.
    /// </summary>
    public void GetTerrain(string strName) {
        baseMix = terrainList[strName].BaseMix;
        forestMix = terrainList[strName].ForestMix;
    }

    // MAIN
    public override void Main() {
        // The start-tech trigger is created before the scenarioFile check, so it exists even when
        // Main returns early.
        UtilsGT_PreInit();
        SetStatusText("", 0.01f);

        preInitSetup();

        // An empty or missing variable yields "", which stops setup below.
        string scenFile = VariableGet("scenarioFile", "");

        if (string.IsNullOrEmpty(scenFile)) {
            SetStatusText("Failed to load. Invalid scenarioFile.", 1.0f);
            return;
        }

        // Overwrites the mixes chosen by the random pick in preInitSetup with the Greek Inland
        // entry, which preInitSetup has just added.
        this.GetTerrain("Greek Inland");
        InitializeFromScenario(scenFile);
        SetSkipBeautify(false);

        finishMapVisuals();

        postInitSetup();

        Class targets = new Class("questTargets");
        new ClassDistanceConstraint("quest target constraint", targets, 30.0f);

        PlaceExternalObjects(targets, 0.0f);

        // The guild-tier triggers are added last, after all objects are placed.
        UtilsGT_Init();

        SetStatusText("Done.", 1.0f);
    }

    /// <summary>
    /// These replacements are registered before InitializeFromScenario loads the scenario file in
    /// Main. Town centre, towers, house, villager and the Gr barracks follow allyPlayerID's
    /// civilization; the Ce market, military buildings and caravan follow playerID's.
    /// </summary>
    private void preInitSetup() {

        // An enemy ID of 3 becomes 4; IDs 1 and 2 stay as they are.
        if (enemyPlayerID > 2) enemyPlayerID++;

        // Fills terrainList, then picks from every region.
        GetRandomTerrain(true, null);

        AddObjectReplacement("Gr_Bldg_TownCenter", UtilsCH_GetTownCenter(allyPlayerID));
        AddObjectReplacement("Gr_Bldg_GuardTower", UtilsCH_GetGuardtower(allyPlayerID));
        AddObjectReplacement("Gr_Bldg_LookoutTower", UtilsCH_GetWatchtower(allyPlayerID));
        UtilsCH_ReplaceUnitToMatchPlayerCiv("Gr_Bldg_Barracks", allyPlayerID);
        AddObjectReplacement("Gr_Bldg_House", UtilsCH_GetHouse(allyPlayerID));
        AddObjectReplacement("Gr_Civ_Villager", UtilsCH_GetVillager(allyPlayerID));

        UtilsCH_ReplaceUnitToMatchPlayerCiv("Ce_Bldg_Market", playerID);
        UtilsCH_ReplaceUnitToMatchPlayerCiv("Ce_Bldg_Barracks", playerID);
        UtilsCH_ReplaceUnitToMatchPlayerCiv("Ce_Bldg_ArcheryRange", playerID);
        UtilsCH_ReplaceUnitToMatchPlayerCiv("Ce_Bldg_Stables", playerID);

        UtilsCH_ReplaceUnitToMatchPlayerCiv("Ce_Civ_Caravan", playerID);
    }
}

/// <summary>
/// One unit type in a wave. A UnitCount of 0 or less is skipped by the list-based deploys, and a
/// positive MaintainCount adds a unit-count cap in the DEPLOY2 helpers.
/// </summary>
public class UnitDataSet {
    public string UnitType;
    public int UnitCount;
    public int MaintainCount;
}

/// <summary>
/// The member names become part of unit names through UtilsCH_GetCivUnitByClassAndRole, so renaming
/// one changes the unit name that is built.
/// </summary>
public enum UnitClassType {
    Infantry,
    Cavalry,
    Siege
}

/// <summary>
/// Joined after the class name with "_", so these names are likewise part of the built unit names.
/// </summary>
public enum UnitRoleType {
    AntiCavalry,
    AntiInfantry,
    Ram
}

/// <summary>
/// GetRandomTerrain compares an entry's Region against this value; a null region takes every entry.
/// </summary>
public enum TerrainPickerRegionType {
    Greek
}

/// <summary>
/// The mixes a terrain paints with: the open ground and the forest.
/// </summary>
public class TerrainData {
    public string BaseMix;
    public string ForestMix;
    public TerrainPickerRegionType Region;
}

public class AnimalCollective {
}
