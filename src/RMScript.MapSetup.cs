using System.Collections.Generic;

public partial class RMScript : RandomMap {

	#region postInitSetup

	private void postInitSetup() {
		
		// AGE UP - CH is more complicated here because age can actually start at > 1, hence two triggers

		// Activate an initial trigger to watch for players advancing past age 1
		CreateTrigger( "ageUpPlayer", true );
		// Automatically age up players who are already currently past age 1
		TriggerEffect_SetTechStatus( playerID, UtilsCH_GetAgeTechID( playerID, 2 ), m_TechStatusActive );
		
		// EXTRA DE POP
		CreateTrigger( "modifyMarketPop", true );
		// Added to the player's own civ market protounit, so the extra population applies only to
		// buildings that civ builds from that unit.
		TriggerEffect_ModifyProtounit( playerID, UtilsCH_GetPlayerCivUnitBySuffix( playerID, "Bldg_Market" ), ModifyProtoUnitFields.PopCapAddition, 100.0f );
		
		//Fetch our various areas
		Vector<float> questAreaAVector = UtilsAH_GetAreaLocationVector("Quest_Area_A");
		Vector<float> questAreaBVector = UtilsAH_GetAreaLocationVector("Quest_Area_B");
		Vector<float> questAreaCVector = UtilsAH_GetAreaLocationVector("Quest_Area_C");
		Vector<float> questAreaDVector = UtilsAH_GetAreaLocationVector("Quest_Area_D");
		// Every wave targets this Player3 area, the allied base.
		Vector<float> player3Vector = UtilsAH_GetAreaLocationVector("Player3");
		
		//Create spawn strength dictionaries
		Dictionary<string, int> lowStrengthDictionary = new Dictionary<string, int>();
		// Unit names are looked up per civ of the enemy player, so the same table gives that civ's
		// own anti-cavalry infantry; each value is the count spawned per wave.
		lowStrengthDictionary.Add(UtilsCH_GetCivUnitByClassAndRole(enemyPlayerID, UnitClassType.Infantry, UnitRoleType.AntiCavalry), 2);
		
		// The key is built by the same lookup as in the other tables; if two lookups returned the
		// same unit name, Add would throw on the duplicate key.
		Dictionary<string, int> mediumStrengthDictionary = new Dictionary<string,int>();
		mediumStrengthDictionary.Add(UtilsCH_GetCivUnitByClassAndRole(enemyPlayerID, UnitClassType.Infantry, UnitRoleType.AntiCavalry), 2);
		mediumStrengthDictionary.Add(UtilsCH_GetCivUnitByClassAndRole(enemyPlayerID, UnitClassType.Infantry, UnitRoleType.AntiInfantry), 1);

		Dictionary<string, int> lowMixedInfantryStrengthDictionary = new Dictionary<string, int>();
		lowMixedInfantryStrengthDictionary.Add(UtilsCH_GetCivUnitByClassAndRole(enemyPlayerID, UnitClassType.Infantry, UnitRoleType.AntiCavalry), 2);
		lowMixedInfantryStrengthDictionary.Add(UtilsCH_GetCivUnitByClassAndRole(enemyPlayerID, UnitClassType.Infantry, UnitRoleType.AntiInfantry), 2);
		
		Dictionary<string, int> lowMixedStrengthDictionary = new Dictionary<string, int>();
		lowMixedStrengthDictionary.Add(UtilsCH_GetCivUnitByClassAndRole(enemyPlayerID, UnitClassType.Infantry, UnitRoleType.AntiCavalry), 2);
		lowMixedStrengthDictionary.Add(UtilsCH_GetCivUnitByClassAndRole(enemyPlayerID, UnitClassType.Cavalry, UnitRoleType.AntiCavalry), 2);
		
		Dictionary<string, int> latePortDictionary = new Dictionary<string, int>();
		latePortDictionary.Add(UtilsCH_GetCivUnitByClassAndRole(enemyPlayerID, UnitClassType.Siege, UnitRoleType.Ram), 1);
		
		//Attack and Area spawns
		UtilsCT_spawnAndReliablyMove(enemyPlayerID, "initialAttack", lowStrengthDictionary, 0.0f, 30, questAreaAVector, player3Vector, true, "Defensive");
		// Fourth argument is the delay in seconds: waves start at 0 and run to 450, so A-D are hit
		// in turn and several waves share a time, such as three at 210 and 300.
		UtilsCT_spawnAndReliablyMove(enemyPlayerID, "initialAttackB", lowStrengthDictionary, 15.0f, 30, questAreaAVector, player3Vector, true, "Defensive");
		UtilsCT_spawnAndReliablyMove(enemyPlayerID, "attack1", lowStrengthDictionary, 30.0f, 30, questAreaBVector, player3Vector, true, "Defensive");
		UtilsCT_spawnAndReliablyMove(enemyPlayerID, "attack2", lowStrengthDictionary, 60.0f, 30, questAreaCVector, player3Vector, true, "Defensive");
		UtilsCT_spawnAndReliablyMove(enemyPlayerID, "attack3", lowStrengthDictionary, 60.0f, 30, questAreaDVector, player3Vector, true, "Defensive");
		UtilsCT_spawnAndReliablyMove(enemyPlayerID, "attack4", mediumStrengthDictionary, 120.0f, 30, questAreaBVector, player3Vector, true, "Defensive");
	    UtilsCT_spawnAndReliablyMove(enemyPlayerID, "attack5", mediumStrengthDictionary, 120.0f, 30, questAreaCVector, player3Vector, true, "Defensive");
	    UtilsCT_spawnAndReliablyMove(enemyPlayerID, "attack6", lowMixedStrengthDictionary, 180.0f, 30, questAreaDVector, player3Vector, true, "Defensive");
		// Listed out of time order; order here does not matter because each wave carries its own
		// delay (240 after 210 and 300 below).
		UtilsCT_spawnAndReliablyMove(enemyPlayerID, "attack6a", lowMixedStrengthDictionary, 240.0f, 30, questAreaBVector, player3Vector, true, "Defensive");
		UtilsCT_spawnAndReliablyMove(enemyPlayerID, "attack7", mediumStrengthDictionary, 210.0f, 30, questAreaAVector, player3Vector, true, "Defensive");
		UtilsCT_spawnAndReliablyMove(enemyPlayerID, "attack7b", lowMixedInfantryStrengthDictionary, 210.0f, 30, questAreaBVector, player3Vector, true, "Defensive");
		UtilsCT_spawnAndReliablyMove(enemyPlayerID, "attack7c", lowMixedInfantryStrengthDictionary, 210.0f, 30, questAreaCVector, player3Vector, true, "Defensive");
		UtilsCT_spawnAndReliablyMove(enemyPlayerID, "attack8", lowMixedStrengthDictionary, 240.0f, 30, questAreaDVector, player3Vector, true, "Defensive");
		UtilsCT_spawnAndReliablyMove(enemyPlayerID, "attack8a", lowMixedInfantryStrengthDictionary, 245.0f, 30, questAreaBVector, player3Vector, true, "Defensive");
		UtilsCT_spawnAndReliablyMove(enemyPlayerID, "attack8b", lowMixedInfantryStrengthDictionary, 250.0f, 30, questAreaCVector, player3Vector, true, "Defensive");
		UtilsCT_spawnAndReliablyMove(enemyPlayerID, "attack8c", lowMixedInfantryStrengthDictionary, 250.0f, 30, questAreaAVector, player3Vector, true, "Defensive");
		UtilsCT_spawnAndReliablyMove(enemyPlayerID, "attack8d", lowMixedInfantryStrengthDictionary, 260.0f, 30, questAreaBVector, player3Vector, true, "Defensive");
		UtilsCT_spawnAndReliablyMove(enemyPlayerID, "attack8e", lowMixedInfantryStrengthDictionary, 270.0f, 30, questAreaAVector, player3Vector, true, "Defensive");
		UtilsCT_spawnAndReliablyMove(enemyPlayerID, "attack9", mediumStrengthDictionary, 270.0f, 30, questAreaBVector, player3Vector, true, "Defensive");
	    UtilsCT_spawnAndReliablyMove(enemyPlayerID, "attack10", lowMixedStrengthDictionary, 300.0f, 30, questAreaDVector, player3Vector, true, "Defensive");
	    UtilsCT_spawnAndReliablyMove(enemyPlayerID, "attack10a", lowMixedInfantryStrengthDictionary, 300.0f, 30, questAreaCVector, player3Vector, true, "Defensive");
	    UtilsCT_spawnAndReliablyMove(enemyPlayerID, "attack10b", lowMixedInfantryStrengthDictionary, 300.0f, 30, questAreaCVector, player3Vector, true, "Defensive");
	    UtilsCT_spawnAndReliablyMove(enemyPlayerID, "attack10c", lowMixedInfantryStrengthDictionary, 310.0f, 30, questAreaDVector, player3Vector, true, "Defensive");
	    UtilsCT_spawnAndReliablyMove(enemyPlayerID, "attack10d", lowMixedInfantryStrengthDictionary, 320.0f, 30, questAreaBVector, player3Vector, true, "Defensive");
	    UtilsCT_spawnAndReliablyMove(enemyPlayerID, "attack11", mediumStrengthDictionary, 330.0f, 30, questAreaAVector, player3Vector, true, "Defensive");
		UtilsCT_spawnAndReliablyMove(enemyPlayerID, "attack12", mediumStrengthDictionary, 360.0f, 30, questAreaBVector, player3Vector, true, "Defensive");
		UtilsCT_spawnAndReliablyMove(enemyPlayerID, "attack12b", lowMixedInfantryStrengthDictionary, 360.0f, 30, questAreaAVector, player3Vector, true, "Defensive");
		UtilsCT_spawnAndReliablyMove(enemyPlayerID, "attack13", mediumStrengthDictionary, 390.0f, 30, questAreaCVector, player3Vector, true, "Defensive");
		UtilsCT_spawnAndReliablyMove(enemyPlayerID, "attack14", mediumStrengthDictionary, 420.0f, 30, questAreaDVector, player3Vector, true, "Defensive");
		UtilsCT_spawnAndReliablyMove(enemyPlayerID, "attack15", mediumStrengthDictionary, 450.0f, 30, questAreaAVector, player3Vector, true, "Defensive");

		//Conditional Ram Port Strike
		SwitchToTrigger(UtilsCT_spawnAndReliablyMove(enemyPlayerID, "conditionalRam", latePortDictionary, 300.0f, 30, questAreaCVector, player3Vector, true, "Defensive", 1));
		// Attached to the trigger returned by the ram spawn through SwitchToTrigger, so this level
		// check gates only the ram strike, not the timed waves above.
		TriggerCondition_PlayerLevel(playerID, ">=", 7);
	}
	#endregion
	
	#region finishMapVisuals
	private void finishMapVisuals() {
		
		// Keeps each clearing at least 2.0 from trees, which leaves a forest border between
		// clearings that would otherwise merge.
		Constraint innerForestConstraint = new TypeDistanceConstraint("AvoidForest", "Tree",  2.0f);
		
		// Fills the whole map with forest first; the plains areas below are built afterwards and
		// carve clearings into it, so this must run before them.
		Area MapArea = new Area("BaseMap");
	    MapArea.SetSize(1.0f, 1.0f);
	    MapArea.SetLocation(0.5f, 0.5f);
	    MapArea.SetMix(forestMix);
	    MapArea.Build();
		
		for (int i = 1; i <= 5; i++)
		{
			for (int j = 1; j <= 5; j++)
			{
				// Centres of the first 5x5 grid: (i - 1) * 0.2 + 0.1 gives 0.1, 0.3, 0.5, 0.7,
				// 0.9, so every clearing sits in the middle of a fifth of the map.
				float posX = 0.1f + (i - 1) * .2f;
				float posY = 0.1f + (j - 1) * .2f;
				// Names include both indices so each of the 25 areas has its own name; the second
				// grid uses a different prefix to avoid clashes with this one.
				Area plainsArea = new Area("OT_P1_" + i + "_"+ j + "_Main");
				// Minimum size of zero lets an area stay tiny where the forest constraint blocks
				// it, instead of failing to place.
				plainsArea.SetSize(0.0f, 0.08f);
				plainsArea.SetLocation(posX, posY);
				plainsArea.SetCoherence(0.3f);
				plainsArea.SetSmoothDistance(1);
				plainsArea.AddConstraint(innerForestConstraint);
				plainsArea.SetMix(baseMix);
				plainsArea.Build();
	        }
		}
		
		// Second grid is offset from the first: with i and j from 0 to 5 it covers 0.0, 0.2 ...
		// 1.0, so clearings also sit on the map edges and corners, between the first grid's
		// points.
		for (int i = 0; i <= 5; i++)
		{
			for (int j = 0; j <= 5; j++)
			{
				float posX = i * .2f;
				float posY = j * .2f;
				Area plainsArea2 = new Area("OT_P2_" + i + "_" + j + "_Main");
				plainsArea2.SetSize(0.0f, 0.08f);
				plainsArea2.SetLocation(posX, posY);
				plainsArea2.SetCoherence(0.3f);
				plainsArea2.SetSmoothDistance(1);
				plainsArea2.AddConstraint(innerForestConstraint);
				plainsArea2.SetMix(baseMix);
				plainsArea2.Build();
	        }
		}
		#endregion
	}

	#region Global map variables

	// populate the terrain list — a dictionary of all available terrains in the game
	public Dictionary<string, TerrainData> terrainList = new Dictionary<string,TerrainData>();

	// the mixes of the terrain in use
	public string baseMix;
	public string forestMix;

	// Animal Dictionaries
	public Dictionary<TerrainPickerRegionType, AnimalCollective> animalList = new Dictionary<TerrainPickerRegionType, AnimalCollective>();

	// what string to show on the panel popup box when a player hits a new guild tier
	private string m_PopupTextResourceBonus = "{61954}";

	// Trigger settings
    private int m_CurrentCTTriggerIndex = 1001;
    private int m_CurrentCHTriggerIndex = 1001;
    /// <summary>
    /// Tech status values used by triggers: 2 marks a tech active and 1 marks it obtainable,
    /// as passed to TriggerEffect_SetTechStatus.
    /// </summary>
    private int m_TechStatusActive = 2;
    private int m_TechStatusObtainable = 1;
    // once-only flags of UtilsAH_InitAttackManagement and UtilsAH_SetMaxDeployedTroopCount
    private bool m_AttackManagementSet = false;
    private bool m_MaxTroopCountSet = false;

	// Techs that the game starts the player off with
	//              village1      village2    village3     village4    packrats	 assertelite  escortstart  nuggie1
	private int[] m_TechData_Start = new int[]{ 74, 113, 780, 833, 1916, 1420, 1576, 2364};
	
	// techs that the game near-instantaneously phases 
	private int[,] m_TechData_Age = new int[,]{ { 0, 1, 2 }, 		// Greek
	                                            {110, 111, 112 }, 	// japanese
	                                            { 773, 774, 775 },	// celts
	                                            { 830, 831, 832 }, 	// norse
	                                            { 1917, 1918, 1919 },	// charge
	                                            { 1483, 1418, 1419 },	// heres
	                                            { 1573, 1574, 1575 },	// york
	                                            { 2365, 2366, 2367 } };	// nugg
	
	// unit name prefix of each civ, in the rows of m_TechData_Age
	private string[] m_CivUnitPrefix = new string[]{ "Gr", "Ja", "Ce", "No", "Ch", "He", "Yo", "Nu" };

	// what technologies  use to instantly age us to a champion age (these also set age improvements)
	// These are the 'real' techs obtained in the ZR
	private int[,] m_TechData_ChampionAge = new int[,]{ { 0, 1498, 1179 }, 		// Greek
	                                            {110, 111, 112 }, 	// japanese
	                                            { 1777, 1499, 1181 },	// celts
	                                            { 1757, 1500, 1180 }, 	// norse
	                                            { 1917, 1992, 1993 },	// charge
	                                            { 1483, 1501, 1505 },	// heres
	                                            { 1744, 1646, 1648 },	// york
	                                            { 2365, 2467, 2468 } };	// nugg
	
	// age advances to the Heroic age for the 'local chosen civs'
	private int[,] m_TechData_DummyAge = new int[,]{ { -1, -1, -1 }, 		// Greek
	                                            {442, 443, 444}, 	// japanese
	                                            { -1, -1, -1 },	// celts
	                                            { -1, -1, -1 }, 	// norse
	                                            { -1, -1, -1 },	// charge
	                                            { 1484, -1, -1 },	// heres
	                                            { -1, -1, -1 },	// york
	                                            { -1, -1, -1 } };	// nugg


	#endregion

	#region GuildTracking Variables
	// number of levels between each guild tier
	private readonly int _gtLevelsPerTier = 5;

	// maximum player level (ZR = 40, CB = 20)
	private readonly int _gtMaxPlayerLevel = 40;

	// our player level variable
	private readonly string _gtPlayerTier = "GT_PlayerTier";

	// our nugget HP list
	private readonly float[] _gtNuggetHp = new float[] {150f, 180f, 225f, 450f, 700f};

	// our nugget melee dps list
	private readonly float[] _gtNuggetMeleeDps = new float[]{0.18f, 0.18f, 0.27f, 0.55f, 0.7f};
	
	// our nugget ranged dps list
	private readonly float[] _gtNuggetRangedDps = new float[]{0.15f, 0.15f, 0.27f, 0.55f, 0.7f};

	// starting multiplier applied to gold amounts, etc.
	private readonly int _gtStartingPlayerLevel = 20;  // CB

	// give player resources and activate techs, etc when they reach a new guild tier
	private int _gtCurrentTrackingIndex = 1001;
	#endregion
	
	#region generic index handling routines

	// used by some mods to place gaia objects
	private int m_CurrentCampIndex = 1001;
	private int m_CurrentGroupIndex = 1001;

	//General Indices
	private int m_CurrentForceCompleteIndex = 1;
	/// <summary>
	/// Object and area indices start at 1, unlike the trigger and camp indices at 1001.
	/// </summary>
	private int m_CurrentObjectIndex = 1;
	private int m_CurrentAreaIndex = 1;

	//Max allowed pop for neutral blg check
	private int m_MaxPopAllowed = 180;

	//Classes
	private Class playerGroupingClass = new Class("player Grouping");

	//Player IDs & Team IDs
	// the quest's own player
	private int playerID = 1;
	private int allyPlayerID = 3;
	/// <summary>
	/// Drawn once per map from RandInt(2, 4); every wave and the ram strike use this player, so all
	/// spawns share one enemy.
	/// </summary>
	private int enemyPlayerID = RandomMap.RandInt(2, 4);
	#endregion
}
