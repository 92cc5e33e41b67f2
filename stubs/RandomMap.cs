// A stand-in for the game engine: the host's side of a map script. It keeps what the script
// builds (triggers, areas, objects, replacements, status) in static lists that the host reads,
// and does none of the engine's simulation, rendering or networking.
using RTSEngine;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace RTSLoader {

    /// <summary>A condition or effect of a trigger, with its named parameters.</summary>
    public class TriggerItem {
        public string Name { get; }
        public Dictionary<string, string> Params { get; } = new Dictionary<string, string>();

        public TriggerItem(string strName) {
            Name = strName;
        }
    }

    public class Trigger {
        public int ID { get; set; }
        public string Name { get; set; }
        public bool Active { get; set; }
        public int Priority { get; set; }
        public bool RunImmediately { get; set; }
        public List<TriggerItem> Conditions { get; } = new List<TriggerItem>();
        public List<TriggerItem> Effects { get; } = new List<TriggerItem>();
    }

    /// <summary>An object on the map, or one read from the scenario; positions are in meters.</summary>
    public class Unit {
        public string Type { get; set; }
        public int Player { get; set; }
        public float X { get; set; }
        public float Z { get; set; }
        public string ClassName { get; set; }
    }

    public abstract class RandomMap {

        private static Random m_Random = new Random();
        private static Trigger m_CurrentTrigger;

        public static Dictionary<string, string> Variables { get; } = new Dictionary<string, string>();
        /// <summary>Each player's civilization: the row of that civ in the script's age tech table.</summary>
        public static Dictionary<int, int> PlayerCivs { get; } = new Dictionary<int, int>();
        public static List<Trigger> Triggers { get; } = new List<Trigger>();
        public static List<Area> Areas { get; } = new List<Area>();
        public static List<Unit> ScenarioObjects { get; } = new List<Unit>();
        /// <summary>The objects on the map; a unit's ID is its index here.</summary>
        public static List<Unit> Units { get; } = new List<Unit>();
        public static List<Grouping> Groupings { get; } = new List<Grouping>();
        public static Dictionary<string, string> Replacements { get; } = new Dictionary<string, string>();
        public static Dictionary<int, List<string>> Armies { get; } = new Dictionary<int, List<string>>();
        public static List<string> StatusLines { get; } = new List<string>();
        public static bool SkipBeautify { get; private set; }
        public static float MapSizeX { get; private set; }
        public static float MapSizeZ { get; private set; }

        public abstract void Main();

        /// <summary>Clears what an earlier map built and seeds the random generator.</summary>
        public static void Reset(int nSeed) {
            m_Random = new Random(nSeed);
            m_CurrentTrigger = null;
            Variables.Clear();
            PlayerCivs.Clear();
            Triggers.Clear();
            Areas.Clear();
            ScenarioObjects.Clear();
            Units.Clear();
            Groupings.Clear();
            Replacements.Clear();
            Armies.Clear();
            StatusLines.Clear();
            SkipBeautify = false;
            MapSizeX = 0.0f;
            MapSizeZ = 0.0f;
        }

        internal static double RandomFraction() {
            return m_Random.NextDouble();
        }

        /// <summary>Both ends included.</summary>
        public static int RandInt(int nMin, int nMax) {
            return m_Random.Next(nMin, nMax + 1);
        }

        public static string VariableGet(string strName, string strDefault) {
            return Variables.TryGetValue(strName, out string value) ? value : strDefault;
        }

        public static int GetPlayerCiv(int nPlayer) {
            return PlayerCivs.TryGetValue(nPlayer, out int civ) ? civ : 0;
        }

        public static void SetStatusText(string strText, float fProgress) {
            StatusLines.Add(strText);
            Console.WriteLine("status " + Format(fProgress) + ": " + strText);
        }

        public static void Info(string strText) {
            Console.WriteLine("info: " + strText);
        }

        #region scenario and map

        public static void AddObjectReplacement(string strFrom, string strTo) {
            Replacements[strFrom] = strTo;
        }

        /// <summary>
        /// Reads a scenario file, one entry a line: "size X Z", "area NAME X Z RADIUS" and
        /// "object TYPE OWNER X Z", in meters; blank lines and lines from # are skipped. Objects
        /// take the replacements registered before.
        /// </summary>
        public static void InitializeFromScenario(string strFile) {
            foreach (string line in File.ReadAllLines(strFile)) {
                string[] parts = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                if (parts.Length == 0 || parts[0].StartsWith("#")) {
                    continue;
                }
                switch (parts[0]) {
                    case "size":
                        MapSizeX = Parse(parts[1]);
                        MapSizeZ = Parse(parts[2]);
                        break;
                    case "area":
                        Areas.Add(new Area(parts[1]) { X = Parse(parts[2]), Z = Parse(parts[3]), Radius = Parse(parts[4]) });
                        break;
                    case "object":
                        string type = Replacements.TryGetValue(parts[1], out string replacement) ? replacement : parts[1];
                        ScenarioObjects.Add(new Unit { Type = type, Player = int.Parse(parts[2]), X = Parse(parts[3]), Z = Parse(parts[4]) });
                        break;
                    default:
                        throw new FormatException(strFile + ": unknown line \"" + line + "\"");
                }
            }
        }

        public static void PlaceExternalObjects(Class targetClass, float fDistance) {
            foreach (Unit unit in ScenarioObjects) {
                unit.ClassName = targetClass.Name;
                Units.Add(unit);
            }
        }

        public static void SetSkipBeautify(bool bSkip) {
            SkipBeautify = bSkip;
        }

        public static Area FindArea(string strName) {
            return Areas.FindLast(area => area.Name == strName);
        }

        public static float XMetersToFraction(float fMeters) {
            return fMeters / MapSizeX;
        }

        public static float ZMetersToFraction(float fMeters) {
            return fMeters / MapSizeZ;
        }

        public static void GetUnitPosition(int nUnit, out float fX, out float fZ) {
            fX = Units[nUnit].X;
            fZ = Units[nUnit].Z;
        }

        public static string GetTriggerLocationString(float fX, float fZ) {
            return Format(fX) + ",0," + Format(fZ);
        }

        public static int CreateArmy(int nPlayer, string strName) {
            if (!Armies.TryGetValue(nPlayer, out List<string> names)) {
                names = new List<string>();
                Armies[nPlayer] = names;
            }
            names.Add(strName);
            return names.Count;
        }

        #endregion

        #region triggers

        /// <summary>Creates a trigger, inactive, and makes it the current one; returns its ID.</summary>
        public static int AddTrigger(string strName) {
            m_CurrentTrigger = new Trigger { ID = Triggers.Count, Name = strName };
            Triggers.Add(m_CurrentTrigger);
            return m_CurrentTrigger.ID;
        }

        public static void SwitchToTrigger(int nID) {
            m_CurrentTrigger = Triggers[nID];
        }

        public static void SetTriggerActive(bool bActive) {
            m_CurrentTrigger.Active = bActive;
        }

        public static void SetTriggerPriority(int nPriority) {
            m_CurrentTrigger.Priority = nPriority;
        }

        public static void SetTriggerRunImmediately(bool bRunImmediately) {
            m_CurrentTrigger.RunImmediately = bRunImmediately;
        }

        public static void AddTriggerEffect(string strName) {
            m_CurrentTrigger.Effects.Add(new TriggerItem(strName));
        }

        public static void AddTriggerCondition(string strName) {
            m_CurrentTrigger.Conditions.Add(new TriggerItem(strName));
        }

        public static void SetTriggerEffectParam(string strName, string strValue) {
            m_CurrentTrigger.Effects[m_CurrentTrigger.Effects.Count - 1].Params[strName] = strValue;
        }

        public static void SetTriggerEffectParamInt(string strName, int nValue) {
            SetTriggerEffectParam(strName, nValue.ToString(CultureInfo.InvariantCulture));
        }

        public static void SetTriggerEffectParamFloat(string strName, float fValue) {
            SetTriggerEffectParam(strName, Format(fValue));
        }

        public static void SetTriggerEffectParamArmy(string strName, int nPlayer, int nArmy) {
            SetTriggerEffectParam(strName, nPlayer + "," + nArmy);
        }

        public static void SetTriggerEffectParamUnit(string strName, int nUnit) {
            SetTriggerEffectParamInt(strName, nUnit);
        }

        public static void SetTriggerConditionParam(string strName, string strValue) {
            m_CurrentTrigger.Conditions[m_CurrentTrigger.Conditions.Count - 1].Params[strName] = strValue;
        }

        public static void SetTriggerConditionParamInt(string strName, int nValue) {
            SetTriggerConditionParam(strName, nValue.ToString(CultureInfo.InvariantCulture));
        }

        public static void SetTriggerConditionParamFloat(string strName, float fValue) {
            SetTriggerConditionParam(strName, Format(fValue));
        }

        public static void SetTriggerConditionParamArmy(string strName, int nPlayer, int nArmy) {
            SetTriggerConditionParam(strName, nPlayer + "," + nArmy);
        }

        #endregion

        private static string Format(float fValue) {
            return fValue.ToString(CultureInfo.InvariantCulture);
        }

        private static float Parse(string strValue) {
            return float.Parse(strValue, CultureInfo.InvariantCulture);
        }
    }
}
