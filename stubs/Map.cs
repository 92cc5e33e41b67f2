// A stand-in for the game engine: the map-building types a map script uses. Areas are circles,
// built areas record their mix and constraints, and objects are put at points inside an area;
// no terrain is painted.
using RTSLoader;
using System;
using System.Collections.Generic;

namespace RTSEngine {

    public enum GroupingRotationType {
        _toCenter
    }

    public enum ModifyProtoUnitFields {
        PopCapAddition
    }

    public class Class {
        public string Name { get; }

        public Class(string strName) {
            Name = strName;
        }
    }

    public abstract class Constraint {
        public string Name { get; }

        protected Constraint(string strName) {
            Name = strName;
        }
    }

    public class TypeDistanceConstraint : Constraint {
        public string Type { get; }
        public float Distance { get; }

        public TypeDistanceConstraint(string strName, string strType, float fDistance) : base(strName) {
            Type = strType;
            Distance = fDistance;
        }
    }

    /// <summary>Keeps what is placed at least Distance inside the area's edge.</summary>
    public class EdgeDistanceConstraint : Constraint {
        public Area Area { get; }
        public float Distance { get; }

        public EdgeDistanceConstraint(string strName, Area area, float fDistance) : base(strName) {
            Area = area;
            Distance = fDistance;
        }
    }

    public class ClassDistanceConstraint : Constraint {
        public Class Class { get; }
        public float Distance { get; }

        public ClassDistanceConstraint(string strName, Class targetClass, float fDistance) : base(strName) {
            Class = targetClass;
            Distance = fDistance;
        }
    }

    /// <summary>A circle on the map; X, Z and Radius are in meters once it is built or loaded.</summary>
    public class Area {
        private float m_MaxSize;
        private float m_LocationX;
        private float m_LocationZ;

        public string Name { get; }
        public float X { get; set; }
        public float Z { get; set; }
        public float Radius { get; set; }
        public string Mix { get; private set; }
        public float Coherence { get; private set; }
        public int SmoothDistance { get; private set; }
        public List<Constraint> Constraints { get; } = new List<Constraint>();

        public Area(string strName) {
            Name = strName;
        }

        /// <summary>Sizes are fractions of the map's surface.</summary>
        public void SetSize(float fMin, float fMax) {
            m_MaxSize = fMax;
        }

        /// <summary>The centre, in fractions of the map.</summary>
        public void SetLocation(float fX, float fZ) {
            m_LocationX = fX;
            m_LocationZ = fZ;
        }

        public void SetMix(string strMix) {
            Mix = strMix;
        }

        public void SetCoherence(float fCoherence) {
            Coherence = fCoherence;
        }

        public void SetSmoothDistance(int nDistance) {
            SmoothDistance = nDistance;
        }

        public void AddConstraint(Constraint constraint) {
            Constraints.Add(constraint);
        }

        public void Build() {
            X = m_LocationX * RandomMap.MapSizeX;
            Z = m_LocationZ * RandomMap.MapSizeZ;
            Radius = (float)Math.Sqrt(m_MaxSize * RandomMap.MapSizeX * RandomMap.MapSizeZ / Math.PI);
            RandomMap.Areas.Add(this);
        }
    }

    public class ObjectDef {
        private readonly List<KeyValuePair<string, int>> m_Items = new List<KeyValuePair<string, int>>();
        private readonly List<Constraint> m_Constraints = new List<Constraint>();
        private readonly Dictionary<int, List<int>> m_Placed = new Dictionary<int, List<int>>();

        public string Name { get; }

        public ObjectDef(string strName) {
            Name = strName;
        }

        public void AddItem(string strType, int nCount, float fClusterDistance) {
            m_Items.Add(new KeyValuePair<string, int>(strType, nCount));
        }

        public void AddConstraint(Constraint constraint) {
            m_Constraints.Add(constraint);
        }

        /// <summary>
        /// Puts the items nTimes for nPlayer, each at a random point of the area that is no nearer
        /// its edge than the area's edge distance constraints allow.
        /// </summary>
        public void PlaceInArea(int nPlayer, Area area, int nTimes) {
            float edgeDistance = 0.0f;
            foreach (Constraint constraint in m_Constraints) {
                if (constraint is EdgeDistanceConstraint edge && edge.Area == area) {
                    edgeDistance = Math.Max(edgeDistance, edge.Distance);
                }
            }
            if (!m_Placed.ContainsKey(nPlayer)) {
                m_Placed[nPlayer] = new List<int>();
            }
            for (int i = 0; i < nTimes; i++) {
                foreach (KeyValuePair<string, int> item in m_Items) {
                    for (int j = 0; j < item.Value; j++) {
                        double distance = Math.Max(0.0f, area.Radius - edgeDistance) * Math.Sqrt(RandomMap.RandomFraction());
                        double angle = 2.0 * Math.PI * RandomMap.RandomFraction();
                        m_Placed[nPlayer].Add(RandomMap.Units.Count);
                        RandomMap.Units.Add(new Unit {
                            Type = item.Key,
                            Player = nPlayer,
                            X = area.X + (float)(distance * Math.Cos(angle)),
                            Z = area.Z + (float)(distance * Math.Sin(angle))
                        });
                    }
                }
            }
        }

        /// <summary>The first unit placed for that player, or -1.</summary>
        public int GetUnitPlacedOfPlayer(int nPlayer) {
            return m_Placed.TryGetValue(nPlayer, out List<int> units) && units.Count > 0 ? units[0] : -1;
        }
    }

    /// <summary>A grouping file placed as a whole; the stand-in records where it went.</summary>
    public class Grouping {
        public string Name { get; }
        public string File { get; }
        public bool PlaceOffMapOK { get; private set; }
        public float MinDistance { get; private set; }
        public float MaxDistance { get; private set; }
        public GroupingRotationType? RotationType { get; private set; }
        public bool RotateUnitOrientations { get; private set; }
        public int Player { get; private set; }
        public float X { get; private set; }
        public float Z { get; private set; }

        public Grouping(string strName, string strFile) {
            Name = strName;
            File = strFile;
        }

        public void SetGroupingPlaceOffMapOK(bool bOK) {
            PlaceOffMapOK = bOK;
        }

        public void SetMinDistance(float fDistance) {
            MinDistance = fDistance;
        }

        public void SetMaxDistance(float fDistance) {
            MaxDistance = fDistance;
        }

        public void SetRotationType(GroupingRotationType rotationType) {
            RotationType = rotationType;
        }

        public void SetRotateUnitOrientations(bool bRotate) {
            RotateUnitOrientations = bRotate;
        }

        /// <summary>fX and fZ are fractions of the map.</summary>
        public void PlaceAtLoc(int nPlayer, float fX, float fZ) {
            Player = nPlayer;
            X = fX;
            Z = fZ;
            RandomMap.Groupings.Add(this);
        }
    }
}
