// A stand-in for the game engine: the engine's two-component vector, as the map script uses it.
namespace BaseClasses {

    public class Vector<T> {
        public T X { get; }
        public T Z { get; }

        public Vector(T x, T z) {
            X = x;
            Z = z;
        }
    }
}
